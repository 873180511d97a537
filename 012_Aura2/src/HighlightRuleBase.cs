/// <summary>
/// Common base of the console colour rule sets (BasicHighlightRules, FullHighlightRules); each set
/// holds its own Rules list.
/// </summary>
internal abstract class HighlightRuleBase
{
}
