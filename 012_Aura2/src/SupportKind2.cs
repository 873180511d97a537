/// <summary>
/// How a support entry holds up its layer, as SlicedModelsCollection and SupportEntry tell them
/// apart: directly, as the negative of the model, through a mask, as a bridge, or on a raft.
/// </summary>
internal enum SupportKind2
{
    Direct,
    Negative,
    Mask,
    Bridge,
    Raft,
}
