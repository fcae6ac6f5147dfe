/*
 * Runs an on-screen keyboard built from the first child of the "LETTERS" object, whose children
 * are rows and whose grandchildren are keys. A cursor over that grid moves with NavigateLeftRight
 * and NavigateUpDown, and its key is outlined and highlighted through ForceButton every
 * LateUpdate. PressActive or a click goes through ForceButton to PressByTransform, which edits the
 * static inputField according to the key's name.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class OnScreenKeyboard : MonoBehaviour
{
    [Serializable]
    public class KeyRow
    {
        public GameObject[] keys;
    }

    /// <summary>
    /// Static, so every keyboard instance writes to the same field; it must be assigned before a
    /// key is pressed.
    /// </summary>
    public static TMP_InputField inputField;
    public KeyRow[] keyRows;

    /// <summary>
    /// x is the key within a row and y is the row; it starts at the first key of the first row.
    /// </summary>
    Vector2Int activeKey;

    void Awake()
    {
        Transform letter = transform.FindInChildren("LETTERS").GetChild(0);

        keyRows = new KeyRow[letter.childCount];

        for (int row = 0; row < letter.childCount; row++)
        {
            keyRows[row] = new KeyRow();
            keyRows[row].keys = new GameObject[letter.GetChild(row).childCount];

            for (int col = 0; col < letter.GetChild(row).childCount; col++)
            {
                keyRows[row].keys[col] = letter.GetChild(row).GetChild(col).gameObject;
            }
        }

    }

    void OnEnable()
    {
        TurnOffAllKeyOutlines();

        // The first outline is shown only after two end-of-frame yields; LateUpdate keeps it shown
        // afterwards.
        StartCoroutine(DelayedShowActiveKey());
    }

    IEnumerator DelayedShowActiveKey()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ShowActiveKey();
    }

    void TurnOffAllKeyOutlines()
    {
        foreach (KeyRow row in keyRows)
        {
            foreach (GameObject key in row.keys)
            {
                key.FindInChildren("Outline").SetActive(false);
            }
        }
    }

    void ShowActiveKey()
    {
        keyRows[activeKey.y].keys[activeKey.x].GetComponent<ForceButton>().Highlight();
        keyRows[activeKey.y].keys[activeKey.x].FindInChildren("Outline").SetActive(true);
    }

    void HideActiveKey()
    {
        keyRows[activeKey.y].keys[activeKey.x].FindInChildren("Outline").SetActive(false);
    }

    public void NavigateLeftRight(int dir)
    {
        HideActiveKey();
        // Only the cursor moves here; LateUpdate outlines the new key.
        activeKey.x = (activeKey.x + dir).PosMod(keyRows[activeKey.y].keys.Length);
    }

    public void NavigateUpDown(int dir)
    {
        HideActiveKey();

        float refPos = keyRows[activeKey.y].keys[activeKey.x].transform.position.x;

        float smallestDiff = float.MaxValue;
        int smallestIndex = 0;

        // The key nearest in world x to the old key is chosen. smallestDiff holds the best
        // position so far, so float.MaxValue lets the first key win; e.g. keys at x 0, 10 and 20
        // with the old key at 12 pick index 1.
        activeKey.y = (activeKey.y + dir).PosMod(keyRows.Length);

        for (int i = 0; i < keyRows[activeKey.y].keys.Length; i++)
        {
            float pos = keyRows[activeKey.y].keys[i].transform.position.x;
            if (Mathf.Abs(pos - refPos) < Mathf.Abs(smallestDiff - refPos))
            {
                smallestDiff = pos;
                smallestIndex = i;
            }
        }
        activeKey.x = smallestIndex;
    }

    public void SelectActiveByTransform(Transform transform)
    {
        // If the transform is not a key, the old key stays active and LateUpdate outlines it
        // again.
        HideActiveKey();
        for (int y = 0; y < keyRows.Length; y++)
        {
            for (int x = 0; x < keyRows[y].keys.Length; x++)
            {
                if (keyRows[y].keys[x].transform == transform)
                {
                    activeKey = new Vector2Int(x, y);
                    ShowActiveKey();
                    return;
                }
            }
        }
    }

    public void PressActive()
    {
        keyRows[activeKey.y].keys[activeKey.x].GetComponent<ForceButton>().Press();
    }

    public void PressByTransform(Transform transform)
    {
        GameObject go = transform.gameObject;

        if (go.name == "Button_Key_DELETE")
        {
            if (inputField.text.Length > 0)
            {
                inputField.text = inputField.text.Substring(0, inputField.text.Length - 1);
            }
            return;
        }
        else if (go.name == "Button_Key_CAPS")
        {
            return;
        }
        else if (go.name == "Button_Key_ENTER")
        {
            inputField.DeactivateInputField();
            if (EventSystem.current)
                EventSystem.current.SetSelectedGameObject(null);
            return;
        }

        if (inputField.characterLimit <= 0 || inputField.text.Length < inputField.characterLimit)
        {
            // Keys are named with the 11-character prefix "Button_Key_" followed by their text, so
            // "Button_Key_Q" appends "Q"; a characterLimit of zero or less means no limit.
            inputField.text = inputField.text + go.name.Substring(11);
            inputField.caretPosition = inputField.text.Length;
        }
    }

    void LateUpdate()
    {
        ShowActiveKey();
    }
}
