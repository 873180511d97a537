/// <summary>
/// What a UsageAttribute or TypeUsageAttribute marks; Default when the attribute names nothing.
/// </summary>
internal enum UsageTarget
{
    Default = 0
}

/// <summary>
/// How a UsageAttribute or TypeUsageAttribute applies; Default when the attribute names nothing.
/// </summary>
internal enum UsageOption
{
    Default = 0
}
