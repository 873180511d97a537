/*
 * Builds a fixed list of three NLog console row highlighting rules, for events tested against
 * LogLevel.Fatal, Error and Warn, and exposes it through Rules. All the work happens in the
 * constructor. For each level it takes a name from StringTable and pairs it with a per-event
 * lambda through Marker095.eldr. Marker229.elob then adds foreground and background colors from
 * ConstantProvider, and the rule is appended. No rule is built for Info, Debug or Trace.
 */
using System;
using System.Collections.Generic;
using NLog;
using NLog.Targets;

internal sealed class BasicHighlightRules : HighlightRuleBase
{
  /// <summary>
  /// Set once, at the end of the constructor. Rules returns this same list, not a copy, so any
  /// change a caller makes is seen by every later reader.
  /// </summary>
  private readonly IList<ConsoleRowHighlightingRule> _rowHighlightingRules;

  /// <summary>
  /// These three properties look up StringTable on every read; nothing is cached.
  /// </summary>
  private static string UltimateColorizer
  {
    get
    {
       return StringTable.GetFormatString(193978);
    }
  }

  private static string MiniColorizer
  {
    get
    {
       return StringTable.GetFormatString(193999);
    }
  }

  private static string PlainConsole
  {
    get
    {
       return StringTable.GetFormatString(193985);
    }
  }

  public IList<ConsoleRowHighlightingRule> Rules
  {
    get
    {
       return this._rowHighlightingRules;
    }
  }

  public BasicHighlightRules()
  {
    List<ConsoleRowHighlightingRule> consoleRowHighlightingRuleList = new List<ConsoleRowHighlightingRule>();
    string fatalName = StringTable.GetFormatString(193988);
    // The lambda passes InstanceHolder146.ejup(a) and LogLevel.Fatal to Marker027.ekyl and returns
    // its result.
    Func<LogEventInfo, object> isFatal = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Fatal);
    // Fatal and Error both read foreground constant 12, while Warn reads 14. Every background
    // reads 36.
    ConsoleOutputColor foregroundColor1 = (ConsoleOutputColor) ConstantProvider.GetConstant(12);
    ConsoleOutputColor backgroundColor1 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule1 = Marker229.elob(Marker095.eldr(fatalName, isFatal), foregroundColor1, backgroundColor1);
    consoleRowHighlightingRuleList.Add(highlightingRule1);
    string errorName = StringTable.GetFormatString(193836);
    Func<LogEventInfo, object> isError = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Error);
    ConsoleOutputColor foregroundColor2 = (ConsoleOutputColor) ConstantProvider.GetConstant(12);
    ConsoleOutputColor backgroundColor2 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule2 = Marker229.elob(Marker095.eldr(errorName, isError), foregroundColor2, backgroundColor2);
    consoleRowHighlightingRuleList.Add(highlightingRule2);
    string warnName = StringTable.GetFormatString(193812);
    Func<LogEventInfo, object> isWarn = a => Marker027.ekyl(InstanceHolder146.ejup(a), LogLevel.Warn);
    ConsoleOutputColor foregroundColor3 = (ConsoleOutputColor) ConstantProvider.GetConstant(14);
    ConsoleOutputColor backgroundColor3 = (ConsoleOutputColor) ConstantProvider.GetConstant(36);
    ConsoleRowHighlightingRule highlightingRule3 = Marker229.elob(Marker095.eldr(warnName, isWarn), foregroundColor3, backgroundColor3);
    consoleRowHighlightingRuleList.Add(highlightingRule3);
    // The rules stay in the order they were added: Fatal, Error, Warn.
    this._rowHighlightingRules = consoleRowHighlightingRuleList;
  }
}
