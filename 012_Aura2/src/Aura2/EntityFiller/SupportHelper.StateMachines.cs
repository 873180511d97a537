using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// State of DetectOverhangsAsync as its caller sets it up. The steps the method awaits are
    /// not in this repository, so the first step completes the task with the labelled
    /// hidden-value exception.
    /// </summary>
    internal struct OverhangDetectionStateMachine : IAsyncStateMachine
    {
        public AsyncTaskMethodBuilder<OverhangDetectionResult> OverhangBuilder;
        public List<SupportLayerData> OverhangLayers;
        public SessionSet OverhangSessionSet;
        public CancellationToken OverhangToken;
        public Action<int> OverhangProgressCallback;
        public int OverhangState;

        public void MoveNext()
        {
            OverhangState = -2;
            OverhangBuilder.SetException(HiddenMember.Of("SupportHelper.DetectOverhangsAsync"));
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine) => OverhangBuilder.SetStateMachine(stateMachine);
    }

    /// <summary>
    /// State of DrawCirclesAsync as its caller sets it up. The steps the method awaits are not in
    /// this repository, so the first step completes the task with the labelled hidden-value
    /// exception.
    /// </summary>
    internal struct DrawCirclesStateMachine : IAsyncStateMachine
    {
        public AsyncTaskMethodBuilder<DrawCirclesResult> Builder;
        public int State;
        public Action<int> DrawCirclesReportProgress;
        public Action<string, int, int> LayerProgress;
        public CancellationToken DrawCirclesCancelToken;
        public SessionSet Sessions;
        public SmoothNodesResult SmoothResult;
        public List<SupportLayerData> Layers;

        public void MoveNext()
        {
            State = -2;
            Builder.SetException(HiddenMember.Of("SupportHelper.DrawCirclesAsync"));
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine) => Builder.SetStateMachine(stateMachine);
    }
}
