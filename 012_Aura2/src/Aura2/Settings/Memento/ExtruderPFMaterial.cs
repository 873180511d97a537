/*
 * Holds one extruder's index together with a P and an F material memento, and reports any change
 * to itself or to either memento as a single PropertyChanged with an empty property name. The
 * material setters move the child subscription from the old memento to the new one, and the child
 * handlers forward each child notification upward. The event accessors keep the handler list in a
 * field read without locking, and OnPropertyChanged takes a snapshot of it before raising.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Aura2.Settings.Memento;

public sealed class ExtruderPFMaterial : INotifyPropertyChanged
{
    private int index;
    private MaterialPMemento? materialP;
    private MaterialFMemento? materialF;
    private PropertyChangedEventHandler? propertyChangedHandler;

    [JsonProperty]
    [ExcludeFromCodeCoverage]
    public int Index
    {
        get
        {
            return this.index;
        }
        set
        {
            if (this.index == value)
            {
                return;
            }
            this.index = value;
            // Passing "" overrides CallerMemberName, so listeners get an empty PropertyName, which
            // under INotifyPropertyChanged means every property may have changed, not only Index.
            this.OnPropertyChanged("");
        }
    }

    [JsonProperty]
    [ExcludeFromCodeCoverage]
    public MaterialPMemento? MaterialP
    {
        get
        {
            return this.materialP;
        }
        set
        {
            // A null assignment is ignored, so once a memento is set this property cannot be
            // cleared back to null.
            if (value == null)
            {
                return;
            }
            // The old memento is unsubscribed first so its later changes no longer reach this
            // object's listeners; assigning the same instance again unsubscribes and resubscribes,
            // leaving one subscription.
            if (this.materialP != null)
            {
                this.materialP.PropertyChanged -= this.OnMaterialPPropertyChanged;
            }
            this.materialP = value;
            this.OnPropertyChanged("");
            this.materialP.PropertyChanged += this.OnMaterialPPropertyChanged;
        }
    }

    [ExcludeFromCodeCoverage]
    private void OnMaterialPPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Any change inside the P memento, whatever property it names, is reported as a change of
        // the whole object.
        this.OnPropertyChanged("");
    }

    [JsonProperty]
    public MaterialFMemento? MaterialF
    {
        get
        {
            return this.materialF;
        }
        set
        {
            if (value == null)
            {
                return;
            }
            if (this.materialF != null)
            {
                this.materialF.PropertyChanged -= this.OnMaterialFPropertyChanged;
            }
            this.materialF = value;
            this.OnPropertyChanged("");
            this.materialF.PropertyChanged += this.OnMaterialFPropertyChanged;
        }
    }

    [ExcludeFromCodeCoverage]
    private void OnMaterialFPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        this.OnPropertyChanged("");
    }

    public event PropertyChangedEventHandler? PropertyChanged
    {
        add
        {
            PropertyChangedEventHandler? combined;
            PropertyChangedEventHandler? previous;
            PropertyChangedEventHandler? propertyChangedEventHandler = this.propertyChangedHandler;
            // Lock-free update: CompareExchange writes the combined list only if the field still
            // holds the value read, and otherwise returns the newer value so the loop retries with
            // it.
            do
            {
                previous = propertyChangedEventHandler;
                combined = (PropertyChangedEventHandler?)Delegate.Combine(previous, value);
                propertyChangedEventHandler = Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, previous);
            }
            while (propertyChangedEventHandler != previous);
        }
        remove
        {
            PropertyChangedEventHandler? remaining;
            PropertyChangedEventHandler? previous;
            PropertyChangedEventHandler? propertyChangedEventHandler = this.propertyChangedHandler;
            do
            {
                previous = propertyChangedEventHandler;
                // Removing a handler that is not in the list leaves it unchanged, and the swap
                // still succeeds.
                remaining = (PropertyChangedEventHandler?)Delegate.Remove(previous, value);
                propertyChangedEventHandler = Interlocked.CompareExchange(ref this.propertyChangedHandler, remaining, previous);
            }
            while (propertyChangedEventHandler != previous);
        }
    }

    private void OnPropertyChanged([CallerMemberName] string? caller = null)
    {
        // Copying the field to a local keeps a concurrent removal of the last handler from making
        // the call below run on null.
        var propertyChanged = this.propertyChangedHandler;
        if (propertyChanged == null)
        {
            return;
        }
        propertyChanged(this, new(caller));
    }
}
