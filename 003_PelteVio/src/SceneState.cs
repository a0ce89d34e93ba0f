/// <summary>How the plan editor scene opens (missing from the tree; written from its callers, which name it without
/// a namespace): a new plan, or the plan handed over to overwrite, edit or preview.</summary>
public enum SceneState
{
    New,
    OverWrite,
    Edit,
    Preview
}
