using Aura2.Aura.Models;
using Aura2.Aura.Models.Enums;
//This is an unprocessed block--one direct from the slicing engine
namespace Aura2.PostProcessors.Blocks
{
    /// <summary>
    /// Extruder switch from one slot to another. The feeder type and force flag are stored for
    /// consumers; they do not affect the time estimate.
    /// </summary>
    public class ChangeExtruder: PPBlock
    {

        private int _oldSlotIndex;
        private int _newSlotIndex;
        private bool _forceSwitch;
        private FeederType _feederType;

        public int OldSlotIndex
        {
            get => _oldSlotIndex;
            private set { _oldSlotIndex = value; }
        }
        public int NewSlotIndex
        {
            get => _newSlotIndex;
            private set { _newSlotIndex = value; }
        }
        public bool ForceSwitch
        {
            get => _forceSwitch;
            private set { _forceSwitch = value; }
        }

        public FeederType CurrentFeederType
        {
            get => _feederType;
            private set { _feederType = value; }
        }


        /// <summary>
        /// Leaves both slot indices at 0, the force flag false and the feeder type at its default
        /// value.
        /// </summary>
        public FeederType FeederType => CurrentFeederType;
        public int SlotId => NewSlotIndex;
        public FeederType Value => CurrentFeederType;

        /// <summary>
        /// Temperature the new slot is heated to; set by the builder when it knows it.
        /// </summary>
        public int Temperature { get; init; }

        /// <summary>
        /// When set, the post-processor sets the temperature without waiting for it.
        /// </summary>
        public bool IsPower { get; init; }

        protected ChangeExtruder()
        {

        }
        /// <summary>
        /// The new slot comes first and the old slot third, which is not the order of the
        /// properties. Swapping them at a call site still compiles.
        /// </summary>
        public ChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex, bool forceSwitch = false)
        {
            OldSlotIndex = oldSlotIndex;
            CurrentFeederType = feederType;
            NewSlotIndex = newSlotIndex;
            ForceSwitch = forceSwitch;
        }

        /// <summary>
        /// A fixed one-second cost, whatever slots or feeder type are involved.
        /// </summary>
        public override double GetSeconds()
        {
            return 1.0;
        }
    }
}
