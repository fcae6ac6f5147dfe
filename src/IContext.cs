/// <summary>
/// Describes an object holding string-keyed values, with a query-based setter, an identifier, a
/// property listing, provider registration and career data save and load.
/// </summary>
public interface IContext {
    object this[string key] { get; set; }
    object Contextualise(string key);
    void ContextSet(string query, object value);
    string UID();
    void RegisterProvider();
    string ListProperties();
    void SaveCareerData();
    void LoadCareerData();
}
