/*
 * Carries one telemetry snapshot from a client: the time, printer state, extruder and axis
 * positions, and current tool. It also holds the target and current value groups named BP, CH and
 * PH, plus fan speeds, current layer and print progress. All values are set once in the
 * constructor, whose parameters follow the property order.
 */
using System;
using System.Collections.Generic;

namespace Aura.API.Contract.Internal;

public class TelemetryReceived
{
    public DateTime Time { get; }
    public PrinterState State { get; }
    /// <summary>
    /// All lists are stored by reference rather than copied.
    /// </summary>
    public List<float> ExtruderPositions { get; }
    public float XPosition { get; }
    public float YPosition { get; }
    public float ZPosition { get; }
    public string CurrentTool { get; }
    public float BPTarget { get; }
    public List<float> BPCurrents { get; }
    public float CHTarget { get; }
    public List<float> CHCurrents { get; }
    /// <summary>
    /// PHCurrents nests one level deeper than PHTargets, unlike BP and CH, which each pair a single
    /// target with a flat list of currents.
    /// </summary>
    public List<float> PHTargets { get; }
    public List<List<float>> PHCurrents { get; }
    /// <summary>
    /// Each speed is a byte, so values range from 0 to 255.
    /// </summary>
    public List<byte> FanSpeeds { get; }

    public int CurrentLayer { get; }

    public float PrintProgress { get; }

    public string ClientId { get; }
    
    public TelemetryReceived(DateTime time, PrinterState state, List<float> extruderPositions, float xPosition, float yPosition, float zPosition, string currentTool, float bpTarget, List<float> bpCurrents, float chTarget, List<float> chCurrents, List<float> phTargets, List<List<float>> phCurrents, List<byte> fanSpeeds, int currentLayer, float printProgress, string clientId)
    {
        Time = time;
        State = state;
        ExtruderPositions = extruderPositions;
        XPosition = xPosition;
        YPosition = yPosition;
        ZPosition = zPosition;
        CurrentTool = currentTool;
        BPTarget = bpTarget;
        BPCurrents = bpCurrents;
        CHTarget = chTarget;
        CHCurrents = chCurrents;
        PHTargets = phTargets;
        PHCurrents = phCurrents;
        FanSpeeds = fanSpeeds;
        CurrentLayer = currentLayer;
        PrintProgress = printProgress;
        ClientId = clientId;
    }
}
