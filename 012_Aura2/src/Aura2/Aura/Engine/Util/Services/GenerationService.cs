/*
 * Tracks the state and percent progress of one generation run at a time and publishes changes
 * through PercentProgressChanged. A run starts with BeginRun, which hands out the run id; callers
 * split the 0–100 range into phases with BeginPhase and CompletePhase, advance inside a phase with
 * IncrementTick or the layer methods, and end with TryMarkCompleted, MarkFailed or MarkCancelled,
 * optionally after RequestCancellation. Most mutating calls take _callbackSync and then
 * _stateSync, build the event args under the state lock, and raise the event after leaving it but
 * still inside _callbackSync, so events reach handlers one at a time in sequence order. Non-forced
 * updates are throttled to about ten per second, except when a message is new, a phase end is
 * reached or a layer count hits its total. Once the state is Cancelling or terminal, progress
 * calls are ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Aura2.Aura.Engine.Util.Services
{
    public partial class GenerationService
    {
        private const int MaxPercentProgressPercent = 100;
        /// <summary>
        /// The constructor divides the timestamp frequency by this to get the minimum gap between
        /// throttled events; for example, a frequency of 10,000,000 gives 1,000,000 timestamp
        /// units, or 100 ms.
        /// </summary>
        private const int DefaultProgressNotificationsPerSecond = 10;

        /// <summary>
        /// Guards the mutable progress fields. Code that takes both locks takes _callbackSync
        /// first, and keeping that order is what stops two such calls from deadlocking.
        /// </summary>
        private readonly object _stateSync            = new object();
        /// <summary>
        /// Held while handlers run, so one event is fully delivered before the next is built and
        /// sent.
        /// </summary>
        private readonly object _callbackSync         = new object();
        /// <summary>
        /// Messages already sent in the current phase. A message counts as changed only if it is
        /// absent here, so repeating an earlier message does not force an event. BeginRun,
        /// BeginPhase and Reset clear it.
        /// </summary>
        private readonly HashSet<string> _emittedMessages = new HashSet<string>();

        // 计时(独立于进度锁, 见 ReportTiming)
        public event Action<string, double, double>? TimingReported;

        public void ReportTiming(string stage, double durationMs, double elapsedMs)
        {
            try
            {
                // Copying the delegate to a local first means an unsubscribe between the null
                // check and the call cannot cause a null invocation. Neither lock is taken here.
                var handler = TimingReported;
                if (handler == null)
                {
                    return;
                }

                handler(stage, durationMs, elapsedMs);
            }
            catch
            {
                // 计时是辅助信号, 不应影响切片主流程
            }
        }

        /// <summary>
        /// Per-stage totals and completed counts used by IncrementLayerTick. ResetProgressTracking
        /// clears both, so BeginPhase wipes them, and ConfigureLayerProgress must be called after
        /// the phase starts.
        /// </summary>
        private readonly Dictionary<string, int> _layerSegmentTotals = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _layerSegmentCompleted = new Dictionary<string, int>();

        private readonly TimeProvider _timeProvider;
        private readonly long _progressNotificationIntervalTicks;
        /// <summary>
        /// Timestamp of the last raised event. EmitProgress sets it and ResetProgressTracking
        /// zeroes it.
        /// </summary>
        private long _lastProgressNotificationTicks;
        /// <summary>
        /// Transitions compare against this id, so a stale id from an earlier run returns false.
        /// Reset sets it to Guid.Empty.
        /// </summary>
        private Guid _activeRunId;
        /// <summary>
        /// Incremented in CreateProgressArgs, so the first event of a run carries sequence 1.
        /// </summary>
        private long _sequence;
        /// <summary>
        /// Kept as an int so State can be read lock-free with Volatile.Read.
        /// </summary>
        private int _currentState = (int)GenerationState.Idle;
        /// <summary>
        /// Within a run, BuildProgressArgs only ever raises this. TryMarkCompleted sets it to 100,
        /// and BeginRun and Reset set it back to 0.
        /// </summary>
        private double _progress;
        private string _progressMessage = string.Empty;
        /// <summary>
        /// The raw message last accepted, not the formatted text. For layer progress it holds the
        /// stage while _progressMessage holds the formatted line; CreateProgressArgs parses the
        /// stage from it.
        /// </summary>
        private string _lastEmittedMessage = string.Empty;
        /// <summary>
        /// The last stage, completed count and total accepted by ReportLayerProgress, kept so
        /// repeated reports can be dropped.
        /// </summary>
        private string _layerProgressStage = string.Empty;
        private int _layerCompletedLayers;
        private int _layerTotalLayers;

        public Guid RunId
        {
            get
            {
                lock (_stateSync)
                {
                    return _activeRunId;
                }
            }
        }

        /// <summary>
        /// 当前生成进度事件序号。
        /// </summary>
        public long Sequence => Interlocked.Read(ref _sequence);

        /// <summary>
        /// 当前生成状态。
        /// </summary>
        public GenerationState State => (GenerationState)Volatile.Read(ref _currentState);

        /// <summary>
        /// 当前生成进度百分比。
        /// </summary>
        public double PercentProgress => Volatile.Read(ref _progress);

        /// <summary>
        /// 当前生成进度描述。
        /// </summary>
        public string ProgressMessage => Volatile.Read(ref _progressMessage);

        /// <summary>
        /// Lock-free read used by the early-exit check in UpdateProgress; the decision is repeated
        /// under the locks.
        /// </summary>
        private string LastEmittedMessage => Volatile.Read(ref _lastEmittedMessage);

        /// <summary>
        /// 生成进度状态发生变化时触发。
        /// </summary>
        public event EventHandler<GenerationProgressChangedEventArgs>? PercentProgressChanged;

        // _currentTick:当前阶段内已完成的工作量,范围 0.._maxTicks。
        // _maxTicks:   上层预估的当前阶段总工作量(BeginPhase 时设定)。
        // _phaseStartPercent / _phaseEndPercent:映射时切出的比例区间(默认 0 → 100)。
        private int _currentTick;
        private int _maxTicks;
        private int _phaseStartPercent;
        private int _phaseEndPercent;
        public int Tick => Volatile.Read(ref _currentTick);
        /// <summary>
        /// Overloads without a message reuse ProgressMessage and disallow message updates, so they
        /// can emit only when the percent rises.
        /// </summary>
        public virtual void IncrementTick() => IncrementTick(1);
        public virtual void IncrementTick(string message) => IncrementTick(1, message, useProvidedMessage: true);
        public virtual void IncrementTick(int completedWorkUnits)
            => IncrementTick(completedWorkUnits, ProgressMessage, useProvidedMessage: false);
        public virtual void IncrementTick(int completedWorkUnits, string message)
            => IncrementTick(completedWorkUnits, message, useProvidedMessage: true);

        /// <summary>
        /// Maps the phase tick count onto the phase range. Example: range 20–60, maxTicks 8, tick
        /// now 3 gives 20 + 3*40/8 = 35.00. Ticks past maxTicks clamp to the phase end, but
        /// _currentTick itself keeps growing. The counter is advanced lock-free, so concurrent
        /// callers each add their units; the state check here is repeated under the locks in
        /// UpdateProgress.
        /// </summary>
        private void IncrementTick(int completedWorkUnits, string message, bool useProvidedMessage, int? completedLayers = null, int? totalLayers = null)
        {
            // Zero or negative units are ignored, so this path never moves the counter backwards.
            if (completedWorkUnits <= 0)
            {
                return;
            }

            var state = State;
            if (state == GenerationState.Cancelling || IsTerminalState(state))
            {
                return;
            }

            var nextTick  = Interlocked.Add(ref _currentTick, completedWorkUnits);
            // Flooring at 1 keeps the division below from dividing by zero.
            var maxTicks  = Math.Max(1, Volatile.Read(ref _maxTicks));
            var clampedTick = Math.Min(nextTick, maxTicks);

            var phaseStart = Volatile.Read(ref _phaseStartPercent);
            var phaseEnd   = Volatile.Read(ref _phaseEndPercent);
            var percent = Math.Round(phaseStart + clampedTick * (phaseEnd - phaseStart) / (double)maxTicks, 2, MidpointRounding.AwayFromZero);

            // When layer counts are given they replace the tick counts in the event and flag layer
            // progress. That flag skips the no-increase early exits, so a layer update can emit
            // even at an unchanged percent.
            UpdateProgress(percent, message, useProvidedMessage, completedLayers ?? clampedTick, totalLayers ?? maxTicks, completedLayers.HasValue);
        }

        /// <summary>
        /// Advances one tick while reporting the caller's layer counts instead of the tick counts.
        /// </summary>
        public void IncrementLayerProgress(string message, int completedLayers, int totalLayers)
            => IncrementTick(1, message, useProvidedMessage: true, completedLayers: completedLayers, totalLayers: totalLayers);

        /// <summary>
        /// 将进度一次性拉满并把当前任务标记为完成。
        /// </summary>
        public virtual void ToMaxPercentProgress() => ToMaxPercentProgress($"正在完成{nameof(ToMaxPercentProgress)}……");

        /// <summary>
        /// Goes through TryMarkCompleted with the current run id, so it does nothing unless the
        /// state is Running; the result is discarded.
        /// </summary>
        public virtual void ToMaxPercentProgress(string message)
        {
            TryMarkCompleted(RunId, CancellationToken.None, message);
        }

        /// <summary>
        /// 重置 tick 计数。
        /// </summary>
        public void ResetTick() => Interlocked.Exchange(ref _currentTick, 0);

        public int MaxTicks
        {
            get => Volatile.Read(ref _maxTicks);
            // The floor of 1 keeps IncrementTick's division valid. Setting this neither resets the
            // tick nor takes a lock.
            set => Volatile.Write(ref _maxTicks, Math.Max(1, value));
        }

        /// <summary>
        /// 声明一个新的工作阶段:本阶段在 [startPercent, endPercent] 区间内推进,
        /// 工作总量由 totalWorkUnits 决定(<=0 时按 1)。
        /// </summary>
        public void BeginPhase(int startPercent, int endPercent, int totalWorkUnits)
            => BeginPhase(startPercent, endPercent, totalWorkUnits, ProgressMessage);

        /// <summary>
        /// Valid ranges have a start of 0–99 and an end above the start, up to 100; for example,
        /// (40, 40) throws. Because the emitted-message set is cleared just before the args are
        /// built, any message counts as new, so an event is always sent unless the run is
        /// cancelling or finished. _progress is never lowered, so a phase that starts below the
        /// current percent reports the old, higher value.
        /// </summary>
        public void BeginPhase(int startPercent, int endPercent, int totalWorkUnits, string message)
        {
            if (startPercent < 0 || startPercent >= MaxPercentProgressPercent)
            {
                throw new ArgumentOutOfRangeException(nameof(startPercent));
            }

            if (endPercent > MaxPercentProgressPercent || endPercent <= startPercent)
            {
                throw new ArgumentOutOfRangeException(nameof(endPercent));
            }

            GenerationProgressChangedEventArgs? args;
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Cancelling || IsTerminalState(State))
                    {
                        return;
                    }

                    Volatile.Write(ref _phaseStartPercent, startPercent);
                    Volatile.Write(ref _maxTicks, Math.Max(1, totalWorkUnits));
                    Interlocked.Exchange(ref _currentTick, 0);
                    Volatile.Write(ref _phaseEndPercent, Math.Min(endPercent, MaxPercentProgressPercent));
                    // This also zeroes the throttle timestamp and drops any layer configuration
                    // from the previous phase.
                    ResetProgressTracking();
                    _emittedMessages.Clear();
                    args = BuildProgressArgs(startPercent, message, allowMessageUpdate: true);
                }

                EmitProgress(args);
            }
        }

        /// <summary>
        /// 当前工作阶段已完成全部工作量:把进度拉到本阶段终点并发进度事件;
        /// 调用者保证后续调用 BeginPhase 重置到下一区间。
        /// </summary>
        public void CompletePhase()
            => CompletePhase(ProgressMessage);

        /// <summary>
        /// Fills the tick count and forces an event at the phase end, bypassing the change checks
        /// and the throttle. The event is sent even if progress already equals the end value.
        /// </summary>
        public void CompletePhase(string message)
        {
            GenerationProgressChangedEventArgs? args;
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Cancelling || IsTerminalState(State))
                    {
                        return;
                    }

                    // 工作量充满:不影响 maxTicks 总量(下一个 phase 的 BeginPhase 会继续设置)
                    Interlocked.Exchange(ref _currentTick, Volatile.Read(ref _maxTicks));
                    args = BuildProgressArgs(_phaseEndPercent, message, allowMessageUpdate: true, forceNotification: true);
                }

                EmitProgress(args);
            }
        }

        /// <summary>
        /// 切换到一个指定百分比 Milestone(不重置 tick,不改变 currentTick)。
        /// </summary>
        public void ReachMilestone(int percent)
            => ReachMilestone(percent, ProgressMessage);

        /// <summary>
        /// Accepts 0–100 and otherwise throws. A milestone below the current percent can only
        /// update the message, and because the tick is untouched, a later IncrementTick that maps
        /// below the milestone is ignored.
        /// </summary>
        public void ReachMilestone(int percent, string message)
        {
            if (percent < 0 || percent > MaxPercentProgressPercent)
            {
                throw new ArgumentOutOfRangeException(nameof(percent));
            }

            // Like ReportProgressMessage, this sends nothing for a message already used in this
            // phase unless the percent rises.
            UpdateProgress(percent, message, allowMessageUpdate: true);
        }

        /// <summary>
        /// 以当前进度值报告新的进度描述,不改变任何已设定的进度度量。
        /// </summary>
        public void ReportProgressMessage(string message)
            => UpdateProgress(PercentProgress, message, allowMessageUpdate: true);

        /// <summary>
        /// Blank stages and non-positive totals are ignored. Reconfiguring a stage resets its
        /// completed count to 0. No event is raised.
        /// </summary>
        public void ConfigureLayerProgress(string stage, int totalLayers)
        {
            if (string.IsNullOrWhiteSpace(stage) || totalLayers <= 0)
            {
                return;
            }

            lock (_stateSync)
            {
                _layerSegmentTotals[stage] = totalLayers;
                _layerSegmentCompleted[stage] = 0;
            }
        }

        /// <summary>
        /// Bumps the stage's own counter, capped at its total. Example: total 3 gives 1, 2, 3, and
        /// a fourth call stays at 3. An unconfigured stage reads a total of 0 and falls back to
        /// plain tick progress with the stage as message.
        /// </summary>
        public void IncrementLayerTick(string stage)
        {
            var cur = 0;
            int total;
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Cancelling || IsTerminalState(State))
                    {
                        return;
                    }

                    _layerSegmentTotals.TryGetValue(stage, out total);
                    if (total > 0)
                    {
                        _layerSegmentCompleted.TryGetValue(stage, out cur);
                        cur = Math.Min(cur + 1, total);
                        _layerSegmentCompleted[stage] = cur;
                    }
                }

                // Runs inside _callbackSync; UpdateProgress takes that lock again, which works
                // because Monitor locks are reentrant on the same thread.
                IncrementTick(1, stage, useProvidedMessage: true, completedLayers: total > 0 ? (int?)cur : null, totalLayers: total > 0 ? (int?)total : null);
            }
        }

        /// <summary>
        /// Reports absolute layer counts for a stage. The percent of the layer count appears only
        /// in the message; _progress and the tick counter do not change. Example: 45 of 120 gives
        /// "(37.50%)".
        /// </summary>
        public void ReportLayerProgress(string stage, int completedLayers, int totalLayers)
        {
            if (string.IsNullOrWhiteSpace(stage) || totalLayers <= 0)
            {
                return;
            }

            // Out-of-range counts are clamped, so -2 of 10 reports 0 and 15 of 10 reports 10.
            completedLayers = Math.Clamp(completedLayers, 0, totalLayers);
            GenerationProgressChangedEventArgs? args;
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Cancelling || IsTerminalState(State))
                    {
                        return;
                    }

                    var sameStageContinues = string.Equals(stage, _layerProgressStage, StringComparison.Ordinal);
                    // A repeat or a smaller count for the same stage and total is dropped. A new
                    // stage or a changed total always counts as a fresh report.
                    if (sameStageContinues && totalLayers == _layerTotalLayers && completedLayers <= _layerCompletedLayers)
                    {
                        // 同阶段重复推进同一层数 → 静默丢弃,避免无意义进度事件
                        return;
                    }

                    _layerProgressStage = stage;
                    _layerCompletedLayers = completedLayers;
                    _layerTotalLayers = totalLayers;
                    // The first report of a stage in a phase always emits. Later ones wait for the
                    // throttle unless the completed count equals the total.
                    var stageAdded = _emittedMessages.Add(stage);
                    if (!ShouldEmitProgress(stageAdded, completedLayers, totalLayers))
                    {
                        return;
                    }

                    var progressedLayer = Math.Round(completedLayers * (double)MaxPercentProgressPercent / totalLayers, 2, MidpointRounding.AwayFromZero);
                    _progressMessage = string.Format(CultureInfo.InvariantCulture,
                        "切片 {0} [{1}/{2}] ({3:0.00}%)", stage, completedLayers, totalLayers, progressedLayer);
                    _lastEmittedMessage = stage;
                    // Unlike BuildProgressArgs, this path sets the message and layer counts
                    // directly.
                    args = CreateProgressArgs(completedLayers, totalLayers);
                }

                EmitProgress(args);
            }
        }

        /// <summary>
        /// 构造生成服务。<paramref name="timeProvider"/> 用于进度事件节流,可由测试注入受控时钟。
        /// </summary>
        public GenerationService()
            : this(TimeProvider.System)
        {
        }

        public GenerationService(TimeProvider timeProvider)
        {
            // A null provider throws. Reset runs before the interval is set, which works because
            // Reset does not read the interval.
            _timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
            Reset();
            _progressNotificationIntervalTicks = _timeProvider.TimestampFrequency / DefaultProgressNotificationsPerSecond;
        }

        /// <summary>
        /// Allowed from Idle or any terminal state; throws while a run is Running or Cancelling. It
        /// resets every counter and range and emits a 0% event with sequence 1. The start message
        /// is seeded into the emitted set, so repeating it later is not treated as new.
        /// </summary>
        public Guid BeginRun()
        {
            GenerationProgressChangedEventArgs? args = null;
            Guid runId;

            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Running || State == GenerationState.Cancelling)
                    {
                        throw new InvalidOperationException("生成任务已经在运行");
                    }

                    runId = Guid.NewGuid();
                    _activeRunId = runId;
                    _sequence = 0;
                    _currentState = (int)GenerationState.Running;
                    Interlocked.Exchange(ref _currentTick, 0);
                    Volatile.Write(ref _maxTicks, 1);
                    Volatile.Write(ref _phaseStartPercent, 0);
                    Volatile.Write(ref _phaseEndPercent, MaxPercentProgressPercent);
                    _progress = 0;
                    _progressMessage = "开始生成";
                    _lastEmittedMessage = ProgressMessage;
                    ResetProgressTracking();
                    _emittedMessages.Clear();
                    _emittedMessages.Add(_lastEmittedMessage);
                    args = CreateProgressArgs();
                }

                EmitProgress(args);
            }

            return runId;
        }

        /// <summary>
        /// Succeeds only from Running with a matching id. After that, progress calls are ignored,
        /// and only MarkCancelled or MarkFailed can end the run, because TryMarkCompleted requires
        /// Running.
        /// </summary>
        public bool RequestCancellation(Guid runId)
            => TryTransitionToState(runId, GenerationState.Running, GenerationState.Cancelling, "已请求取消");

        public bool MarkCancelled(Guid runId)
            => TryTransitionToTerminalState(runId, GenerationState.Cancelled, "生成已取消", allowFromCancelling: true);

        public bool MarkFailed(Guid runId)
            => TryTransitionToTerminalState(runId, GenerationState.Failed, "生成失败", allowFromCancelling: true);

        /// <summary>
        /// Returns false on an id mismatch, a state other than Running, or a cancelled token.
        /// Otherwise it sets 100%, fills the tick count and emits without throttling. A null
        /// message becomes empty.
        /// </summary>
        public bool TryMarkCompleted(Guid runId, CancellationToken cancellationToken, string message = "切片完成")
        {
            GenerationProgressChangedEventArgs? args = null;

            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (_activeRunId != runId || _currentState != (int)GenerationState.Running || cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }

                    _currentState = (int)GenerationState.Completed;
                    // 任务成功完成时把 tick 拉满,这样上层只需信任进度状态即可
                    Interlocked.Exchange(ref _currentTick, Volatile.Read(ref _maxTicks));
                    _progress = MaxPercentProgressPercent;
                    _progressMessage = message ?? string.Empty;
                    _lastEmittedMessage = ProgressMessage;
                    args = CreateProgressArgs();
                }

                EmitProgress(args);
            }

            return true;
        }

        /// <summary>
        /// 重置生成进度状态。
        /// </summary>
        public void Reset()
        {
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    // Refused while a run is active; Idle and terminal states may be reset.
                    if (State == GenerationState.Running || State == GenerationState.Cancelling)
                    {
                        throw new InvalidOperationException("生成任务运行中,不应重置进度状态");
                    }

                    _activeRunId = Guid.Empty;
                    _sequence = 0;
                    _currentState = (int)GenerationState.Idle;
                    _progress = 0;
                    _progressMessage = string.Empty;
                    _lastEmittedMessage = ProgressMessage;
                    Interlocked.Exchange(ref _currentTick, 0);
                    Volatile.Write(ref _maxTicks, 1);
                    Volatile.Write(ref _phaseStartPercent, 0);
                    Volatile.Write(ref _phaseEndPercent, MaxPercentProgressPercent);
                    ResetProgressTracking();
                    _emittedMessages.Clear();
                    // Seeds the empty message, so an empty string never counts as a new message.
                    _emittedMessages.Add(_lastEmittedMessage);
                }
            }
        }


        /// <summary>
        /// The caller must hold _stateSync. The emitted-message set is not cleared here, so callers
        /// clear it themselves.
        /// </summary>
        private void ResetProgressTracking()
        {
            _lastProgressNotificationTicks = 0;
            _layerSegmentCompleted.Clear();
            _layerProgressStage = string.Empty;
            _layerTotalLayers = 0;
            _layerSegmentTotals.Clear();
            _layerCompletedLayers = 0;
        }

        /// <summary>
        /// Guards against bad totals. Example: 7 of 0 becomes 1 of 1, giving 100.00%.
        /// </summary>
        private static string FormatProgressMessage(string stage, int completedLayers, int totalLayers)
        {
            var maxLayers = Math.Max(1, totalLayers);
            var clampedLayers = Math.Clamp(completedLayers, 0, maxLayers);
            var percent = clampedLayers * (double)MaxPercentProgressPercent / maxLayers;
            return string.Format(CultureInfo.InvariantCulture,
                "切片 {0} [{1}/{2}] ({3:0.00}%)",
                stage, clampedLayers, maxLayers, percent);
        }

        /// <summary>
        /// The lock-free early exit drops a value that does not exceed the current percent when
        /// message updates are off or the message equals the last one. Everything else is decided
        /// again under the locks in BuildProgressArgs. A null message is treated as empty.
        /// </summary>
        private void UpdateProgress(double value, string message, bool allowMessageUpdate = false, int? completedLayers = null, int? totalLayers = null, bool isLayerProgress = false)
        {
            if (message == null)
            {
                message = string.Empty;
            }

            if (!isLayerProgress && value <= Volatile.Read(ref _progress)
                && (!allowMessageUpdate || string.Equals(message, LastEmittedMessage, StringComparison.Ordinal)))
            {
                return;
            }

            GenerationProgressChangedEventArgs? args = null;
            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (State == GenerationState.Cancelling || IsTerminalState(State))
                    {
                        return;
                    }

                    args = BuildProgressArgs(value, message, allowMessageUpdate, completedLayers, totalLayers, isLayerProgress);
                }

                EmitProgress(args);
            }
        }

        /// <summary>
        /// Returns null when nothing should be sent, and the caller must hold _stateSync. A
        /// throttled call still raises _progress and records the message before returning null;
        /// _progressMessage is left unchanged, so a later identical call finds nothing new.
        /// </summary>
        private GenerationProgressChangedEventArgs? BuildProgressArgs(
            double value,
            string message,
            bool allowMessageUpdate,
            int? currentLayers = null,
            int? totalLayers = null,
            bool isLayerProgress = false,
            bool forceNotification = false)
        {
            // Caps at 100 and rounds to two places; for example, 33.335 becomes 33.34.
            value = Math.Round(Math.Min(value, MaxPercentProgressPercent), 2, MidpointRounding.AwayFromZero);
            var progressChanged = value > _progress;
            var messageChanged = allowMessageUpdate && !_emittedMessages.Contains(message);
            if (!forceNotification && !isLayerProgress && !progressChanged && !messageChanged)
            {
                return null;
            }

            if (progressChanged)
            {
                _progress = value;
            }

            _lastEmittedMessage = message;
            _emittedMessages.Add(message);

            if (!forceNotification)
            {
                // 大批量小模型(2000+ 层)时 UpdateProgress 每层触发一次,把锁+发布反复炸掉;
                // 末尾一段就算被吞一个进度条也够用。
                var mustEmit = messageChanged || (progressChanged && value >= _phaseEndPercent);
                if (!ShouldEmitProgress(mustEmit, isLayerProgress ? currentLayers : null, isLayerProgress ? totalLayers : null))
                {
                    return null;
                }
            }

            // Layer progress turns the stage into the formatted text; other updates keep the
            // message as given.
            _progressMessage = isLayerProgress && currentLayers.HasValue && totalLayers.HasValue
                ? FormatProgressMessage(message, currentLayers.Value, totalLayers.Value)
                : message;

            return CreateProgressArgs(isLayerProgress ? currentLayers : null, isLayerProgress ? totalLayers : null);
        }

        /// <summary>
        /// Compare-and-set on the state for a matching run id; it raises the event only on success.
        /// </summary>
        private bool TryTransitionToState(Guid runId, GenerationState currentState, GenerationState nextState, string message)
        {
            GenerationProgressChangedEventArgs? args = null;

            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    if (_activeRunId != runId || _currentState != (int)currentState)
                    {
                        return false;
                    }

                    _currentState = (int)nextState;
                    _progressMessage = message;
                    _lastEmittedMessage = ProgressMessage;
                    args = CreateProgressArgs();
                }

                EmitProgress(args);
            }

            return true;
        }

        private bool TryTransitionToTerminalState(Guid runId, GenerationState nextState, string message, bool allowFromCancelling)
        {
            GenerationProgressChangedEventArgs? args = null;

            lock (_callbackSync)
            {
                lock (_stateSync)
                {
                    var currentState = State;
                    // Fails on a wrong id or an already terminal state. Otherwise it proceeds from
                    // Running, or from Cancelling when allowed; both callers allow that.
                    if (_activeRunId != runId || IsTerminalState(currentState)
                        || (currentState != GenerationState.Running && !(allowFromCancelling && currentState == GenerationState.Cancelling)))
                    {
                        return false;
                    }

                    _currentState = (int)nextState;
                    _progressMessage = message;
                    _lastEmittedMessage = ProgressMessage;
                    args = CreateProgressArgs();
                }

                EmitProgress(args);
            }

            return true;
        }

        /// <summary>
        /// Increments the sequence and must run under _stateSync. Without layer counts, the clamped
        /// tick and maxTicks are reported.
        /// </summary>
        private GenerationProgressChangedEventArgs CreateProgressArgs(
            int? currentLayers = null,
            int? totalLayers = null)
            => new GenerationProgressChangedEventArgs(
                _activeRunId,
                ++_sequence,
                State,
                _progress,
                currentLayers ?? Math.Min(_currentTick, _maxTicks),
                totalLayers ?? _maxTicks,
                _progressMessage,
                GenerationProgressComposer.ParseStage(_lastEmittedMessage),
                currentLayers,
                totalLayers);

        /// <summary>
        /// Emits for a forced change, for a layer count at its total, or once the throttle interval
        /// has passed. Null counts make the lifted comparisons false.
        /// </summary>
        private bool ShouldEmitProgress(bool progressChanged, int? currentLayers, int? totalLayers)
        {
            if (progressChanged)
            {
                return true;
            }

            if (totalLayers > 0 && currentLayers >= totalLayers)
            {
                return true;
            }

            return (_timeProvider.GetTimestamp() - _lastProgressNotificationTicks) >= _progressNotificationIntervalTicks;
        }

        private void EmitProgress(GenerationProgressChangedEventArgs? args)
        {
            if (args == null)
            {
                return;
            }

            // The timestamp is updated even with no subscriber, so the throttle still applies.
            _lastProgressNotificationTicks = _timeProvider.GetTimestamp();
            var handler = PercentProgressChanged;
            if (handler == null)
            {
                return;
            }

            // Runs inside _callbackSync. A handler calling back on the same thread re-enters the
            // lock, while another thread waits until the handler returns.
            handler(this, args);
        }

        /// <summary>
        /// Completed, Failed and Cancelled are terminal. Idle, Running and Cancelling are not.
        /// </summary>
        private static bool IsTerminalState(GenerationState state)
        {
            return state == GenerationState.Cancelled ||
                   state == GenerationState.Completed ||
                   state == GenerationState.Failed;
        }
    }
}
