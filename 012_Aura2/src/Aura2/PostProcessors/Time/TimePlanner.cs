using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors.Blocks;

namespace Aura2.PostProcessors.Time
{
    /// <summary>
    /// Estimates print time block by block. A motion block (IPlannerBlock) is timed as a move that
    /// starts and ends at rest: it accelerates to its speed (capped at the machine maximum),
    /// cruises and brakes, or, when too short to reach the speed, accelerates and brakes at once.
    /// A move without axis travel is timed by its extrusion length. Every other block gives its
    /// own estimate. Time is booked to the entity type of the last CurrentEntityType block.
    /// </summary>
    public class TimePlanner
    {
        private readonly double _maxVelocityMMS;
        private readonly double _accelerationMMS2;

        /// <param name="maxVelocityMMMin">Machine velocity limit in mm/min.</param>
        /// <param name="accelerationMMS2">Acceleration in mm/s²; zero or less times moves at constant speed.</param>
        public TimePlanner(double maxVelocityMMMin, double accelerationMMS2)
        {
            _maxVelocityMMS = maxVelocityMMMin / 60.0;
            _accelerationMMS2 = accelerationMMS2;
        }

        /// <summary>
        /// The first two acceleration entries are the X and Y accelerations; the slower axis
        /// bounds every move. The other entries (axis velocity limits per kinematics) do not
        /// enter this estimate.
        /// </summary>
        public static TimePlanner CreateByLinearAlgebra(double maxVelocityMMMin, KinematicsType kinematics,
            double[] accelerations, double[] velocities, double lastVelocity)
        {
            double acceleration = accelerations is { Length: >= 2 } ? Math.Min(accelerations[0], accelerations[1]) : 0;
            return new TimePlanner(maxVelocityMMMin, acceleration);
        }

        /// <summary>
        /// Seconds one block takes.
        /// </summary>
        private double GetBlockSeconds(PPBlock block)
        {
            if (block is not IPlannerBlock planned)
                return block.GetSeconds();

            var (dx, dy, dz) = planned.GetMoveDelta();
            double length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (length == 0)
            {
                var (plastic, fiber) = planned.GetExtrusionDelta();
                length = Math.Max(Math.Abs(plastic), Math.Abs(fiber));
            }

            double speed = planned.GetSpeed();
            if (_maxVelocityMMS > 0)
                speed = Math.Min(speed, _maxVelocityMMS);
            if (length == 0 || !(speed > 0))
                return 0;
            if (_accelerationMMS2 <= 0)
                return length / speed;

            // Distance needed to reach the speed and to brake from it again.
            double rampLength = speed * speed / _accelerationMMS2;
            return length >= rampLength
                ? length / speed + speed / _accelerationMMS2
                : 2 * Math.Sqrt(length / _accelerationMMS2);
        }

        public TimeConsumption Calculate(IEnumerable<PPBlock> blocks, CancellationToken cancellationToken, Action onWorkUnitCompleted = null)
        {
            var consumption = new TimeConsumption();
            var entityType = default(EntityType);
            foreach (var block in blocks)
            {
                cancellationToken.ThrowIfCancellationRequested();
                Add(consumption, block, ref entityType);
                onWorkUnitCompleted?.Invoke();
            }
            return consumption;
        }

        public Task<TimeConsumption> CalculateAsync(IEnumerable<PPBlock> blocks, CancellationToken cancellationToken, Action onWorkUnitCompleted = null)
            => Task.Run(() => Calculate(blocks, cancellationToken, onWorkUnitCompleted), cancellationToken);

        /// <summary>
        /// Times the batches while they pass through unchanged; completed receives the total
        /// once the last batch has been taken.
        /// </summary>
        public async IAsyncEnumerable<IReadOnlyList<PPBlock>> Process(IAsyncEnumerable<IReadOnlyList<PPBlock>> batches,
            Action<TimeConsumption> completed, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            var consumption = new TimeConsumption();
            var entityType = default(EntityType);
            await foreach (var batch in batches.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                foreach (var block in batch)
                    Add(consumption, block, ref entityType);
                yield return batch;
            }
            completed?.Invoke(consumption);
        }

        /// <summary>
        /// Walks back from the last block until the given seconds are used up, and gives the index
        /// of the block where that happens with the part of that block (from its start) that lies
        /// before the point. Index 0 and part 0 when the blocks take less time.
        /// </summary>
        public (int BlockIndex, double Percent) FindBlockIndexAndPercentage(List<PPBlock> blocks, double seconds)
        {
            double left = seconds;
            for (int i = blocks.Count - 1; i >= 0; i--)
            {
                double blockSeconds = GetBlockSeconds(blocks[i]);
                if (blockSeconds >= left && blockSeconds > 0)
                    return (i, (blockSeconds - left) / blockSeconds);
                left -= blockSeconds;
            }
            return (0, 0);
        }

        private void Add(TimeConsumption consumption, PPBlock block, ref EntityType entityType)
        {
            if (block is CurrentEntityType current)
            {
                entityType = current.EntityType;
                return;
            }
            double seconds = GetBlockSeconds(block);
            // The block's model enum is cast to the settings enum by underlying value; both keep
            // the same numbering.
            if (seconds > 0)
                consumption.AddTimeConsumption(seconds, (SettingsDB.EntityType)(long)entityType);
        }
    }
}
