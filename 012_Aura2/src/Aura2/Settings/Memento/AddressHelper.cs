using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Aura2.Settings.Memento;

[ExcludeFromCodeCoverage]
public static class AddressHelper
{
    internal class ObjectSlot { public object? reference; }

    private class AddressSlot { public nint address; }

    [StructLayout(LayoutKind.Explicit)]
    private struct SlotUnion
    {
        [FieldOffset(0)]
        public ObjectSlot objectView;

        [FieldOffset(0)]
        public AddressSlot addressView;
    }
    /// <summary>
    /// One lock guards the shared slot, so each write and its following read happen together
    /// without another caller overwriting the slot in between.
    /// </summary>
    private static object syncRoot;

    private static SlotUnion slots;

    static AddressHelper()
    {
        AddressHelper.syncRoot = new object();
        AddressHelper.slots = default(SlotUnion);
        AddressHelper.slots.objectView = new ObjectSlot();
    }

    public static nint GetAddress(object obj)
    {
        // The write and the read must stay inside the same lock, because every caller shares the
        // single slot.
        lock (AddressHelper.syncRoot)
        {
            AddressHelper.slots.objectView.reference = obj;
            return AddressHelper.slots.addressView.address;
        }
    }

    public static T? GetInstance<T>(nint address)
    {
        lock (AddressHelper.syncRoot)
        {
            AddressHelper.slots.addressView.address = address;
            T? instance = (T?)AddressHelper.slots.objectView.reference;
            // The slot is cleared before the lock is left, so an address that no longer points at
            // an object does not stay in the static slot for the collector to trace.
            AddressHelper.slots.objectView.reference = null;
            return instance;
        }
    }
}
