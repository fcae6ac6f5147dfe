/*
 * Empty PropertyAttribute that supplies the [ReadOnly] tag used on fields in these files.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
