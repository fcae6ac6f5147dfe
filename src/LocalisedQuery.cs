/// <summary>
/// Turns the context value stored under the query into localised text.
/// </summary>
public class LocalisedQuery : ContextQuery {
    public LocalisedQuery(string s) : base(s) {
    }

    public LocalisedQuery(string s, ContextBox cb) : base(s, cb) {
    }

    public override string AsString() {
        // The value's string form is used as the locale lookup ID.
        return Locale.Get(boxedContext[query].ToString(), returnIDIfNotFound: false);
    }
}
