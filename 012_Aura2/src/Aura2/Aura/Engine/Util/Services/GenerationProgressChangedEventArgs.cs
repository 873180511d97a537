/*
 * Immutable progress report for a generation run, carried as the payload of a progress event.
 * Every constructor ends in the ten-argument one, which only stores its values. The shorter
 * overloads fill the missing values with Guid.Empty, sequence 0 and the default GenerationState.
 * Two pairs of work counters are kept: a plain int pair and a nullable pair, so an unknown unit
 * count can be told apart from a real zero.
 */
using System;

namespace Aura2.Aura.Engine.Util.Services
{
    public sealed class GenerationProgressChangedEventArgs : EventArgs
    {
        private readonly Guid runId;
        private readonly long sequence;
        private readonly GenerationState state;
        private readonly double percent;
        private readonly int completedWork;
        private readonly int totalWork;
        private readonly string message;
        private readonly GenerationStageCode stageCode;
        private readonly int? completedWorkUnits;
        private readonly int? totalWorkUnits;

        public Guid RunId { get { return runId; } }
        public long Sequence { get { return sequence; } }
        public GenerationState State { get { return state; } }
        public double Percent { get { return percent; } }
        public int CompletedWork { get { return completedWork; } }
        public int TotalWork { get { return totalWork; } }
        public string Message { get { return message; } }
        public GenerationStageCode StageCode { get { return stageCode; } }
        public int? CompletedWorkUnits { get { return completedWorkUnits; } }
        public int? TotalWorkUnits { get { return totalWorkUnits; } }

        /// <summary>
        /// Message-only form. Run id, sequence, state and both counters are left empty, and the
        /// stage is still parsed from the message through the seven-argument overload.
        /// </summary>
        public GenerationProgressChangedEventArgs(double percent, string message)
            : this(Guid.Empty, 0, default(GenerationState), percent, 0, 0, message)
        {
        }

        /// <summary>
        /// Derives the stage code from the message text with GenerationProgressComposer.ParseStage.
        /// It copies completedWork and totalWork into the nullable unit fields, so after this
        /// overload both pairs hold the same values.
        /// </summary>
        public GenerationProgressChangedEventArgs(
            Guid runId,
            long sequence,
            GenerationState state,
            double percent,
            int completedWork,
            int totalWork,
            string message)
            : this(
                runId,
                sequence,
                state,
                percent,
                completedWork,
                totalWork,
                message,
                GenerationProgressComposer.ParseStage(message),
                completedWork,
                totalWork)
        {
        }

        public GenerationProgressChangedEventArgs(
            Guid runId,
            long sequence,
            GenerationState state,
            double percent,
            int completedWork,
            int totalWork,
            string message,
            GenerationStageCode stageCode,
            int? completedWorkUnits,
            int? totalWorkUnits)
        {
            this.runId = runId;
            this.sequence = sequence;
            this.state = state;
            this.percent = percent;
            this.completedWork = completedWork;
            this.totalWork = totalWork;
            this.message = message;
            this.stageCode = stageCode;
            this.completedWorkUnits = completedWorkUnits;
            this.totalWorkUnits = totalWorkUnits;
        }

        /// <summary>
        /// Takes an int percent, which is widened to double, plus nullable units. A null unit
        /// becomes 0 in CompletedWork or TotalWork but stays null in the unit properties. For
        /// example, (null, 10) gives CompletedWork 0 and CompletedWorkUnits null, while TotalWork
        /// and TotalWorkUnits are both 10.
        /// </summary>
        public GenerationProgressChangedEventArgs(
            int percent,
            string message,
            GenerationStageCode stageCode,
            int? completedWorkUnits,
            int? totalWorkUnits)
            : this(
                Guid.Empty,
                0,
                default(GenerationState),
                percent,
                completedWorkUnits.GetValueOrDefault(),
                totalWorkUnits.GetValueOrDefault(),
                message,
                stageCode,
                completedWorkUnits,
                totalWorkUnits)
        {
        }
    }
}
