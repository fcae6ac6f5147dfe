/// <summary>
/// Describes state written into and read back from a float buffer at an offset the caller passes by
/// reference.
/// </summary>
public interface ISnapshot {
    bool Include();
    void Store(float[] buffer, ref int offset);
    void Retrieve(float[] buffer, ref int offset);
}
