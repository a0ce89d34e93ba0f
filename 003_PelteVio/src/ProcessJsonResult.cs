/// <summary>
/// (missing from the tree; written from its callers) The outcome of ProcessJson.CheckJson: parsed (the default),
/// no text given, or a parse error.
/// </summary>
public enum ProcessJsonResult
{
    Success,
    Null,
    Error,
}
