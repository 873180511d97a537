/*
 * Builds a fixed list of six NLog console row highlighting rules, for LogLevel.Fatal, Error, Warn,
 * Info, Debug and Trace, and exposes it through Rules. The constructor repeats one step per level.
 * It takes a name from StringTable and a lambda that passes InstanceHolder146.ejup's result and
 * the level to Marker027.ekyl. Marker095.eldr pairs the two, Marker229.elob adds foreground and
 * background colors from ConstantProvider, and the rule is appended. Unlike BasicHighlightRules,
 * which stops at Warn, every level down to Trace gets a rule.
 */
using System;
using System.Collections.Generic;
using NLog;
using NLog.Targets;

internal sealed class FullHighlightRules : HighlightRuleBase
{
  /// <summary>
  /// Assigned once, at the end of the constructor. Rules hands out this same list rather than a
  /// copy, so a caller's changes are visible to every other holder.
  /// </summary>
  private readonly IList<ConsoleRowHighlightingRule> _rowHighlightingRules;

  public IList<ConsoleRowHighlightingRule> Rules
  {
    get
    {
       return this._rowHighlightingRules;
    }
  }

  public FullHighlightRules()
  {
    List<ConsoleRowHighlightingRule> consoleRowHighlightingRuleList = new List<ConsoleRowHighlightingRule>();
    string fatalName = StringTable.GetFormatString(193911);
    // The six lambdas differ only in the LogLevel they pass to Marker027.ekyl. Adding a level
    // means repeating this whole block with a new name index and colors.
    Func<LogEventInfo, object> isFatal = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Fatal);
    // Foregrounds pair up by severity: Fatal and Error share constant 148, Warn uses 48, Info uses
    // 6, and Debug and Trace share 17. Every background reads constant 36, so only the foreground
    // tells levels apart.
    ConsoleOutputColor foregroundColor1 = (ConsoleOutputColor) ConstantProvider.GetConstant(148);
    ConsoleOutputColor backgroundColor1 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule1 = Marker229.elob(Marker095.eldr(fatalName, isFatal), foregroundColor1, backgroundColor1);
    consoleRowHighlightingRuleList.Add(highlightingRule1);
    string errorName = StringTable.GetFormatString(193873);
    Func<LogEventInfo, object> isError = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Error);
    ConsoleOutputColor foregroundColor2 = (ConsoleOutputColor) ConstantProvider.GetConstant(148);
    ConsoleOutputColor backgroundColor2 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule2 = Marker229.elob(Marker095.eldr(errorName, isError), foregroundColor2, backgroundColor2);
    consoleRowHighlightingRuleList.Add(highlightingRule2);
    string warnName = StringTable.GetFormatString(193721);
    Func<LogEventInfo, object> isWarn = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Warn);
    ConsoleOutputColor foregroundColor3 = (ConsoleOutputColor) ConstantProvider.GetConstant(48);
    ConsoleOutputColor backgroundColor3 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule3 = Marker229.elob(Marker095.eldr(warnName, isWarn), foregroundColor3, backgroundColor3);
    consoleRowHighlightingRuleList.Add(highlightingRule3);
    // This rule and the two after it cover levels that BasicHighlightRules leaves without any
    // rule.
    string infoName = StringTable.GetFormatString(193698);
    Func<LogEventInfo, object> isInfo = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Info);
    ConsoleOutputColor foregroundColor4 = (ConsoleOutputColor) ConstantProvider.GetConstant(6);
    ConsoleOutputColor backgroundColor4 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule4 = Marker229.elob(Marker095.eldr(infoName, isInfo), foregroundColor4, backgroundColor4);
    consoleRowHighlightingRuleList.Add(highlightingRule4);
    string debugName = StringTable.GetFormatString(193677);
    Func<LogEventInfo, object> isDebug = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Debug);
    ConsoleOutputColor foregroundColor5 = (ConsoleOutputColor) ConstantProvider.GetConstant(17);
    ConsoleOutputColor backgroundColor5 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule5 = Marker229.elob(Marker095.eldr(debugName, isDebug), foregroundColor5, backgroundColor5);
    consoleRowHighlightingRuleList.Add(highlightingRule5);
    string traceName = StringTable.GetFormatString(193781);
    Func<LogEventInfo, object> isTrace = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Trace);
    ConsoleOutputColor foregroundColor6 = (ConsoleOutputColor) ConstantProvider.GetConstant(17);
    ConsoleOutputColor backgroundColor6 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule6 = Marker229.elob(Marker095.eldr(traceName, isTrace), foregroundColor6, backgroundColor6);
    consoleRowHighlightingRuleList.Add(highlightingRule6);
    // The stored order follows the Add calls: Fatal, Error, Warn, Info, Debug, Trace.
    this._rowHighlightingRules = consoleRowHighlightingRuleList;
  }
}
