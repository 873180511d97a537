using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Aura2.Settings.Memento;

/// <summary>
/// Pairs an extruder index with one P material memento and raises PropertyChanged with an empty
/// name whenever the index changes, a new memento is assigned, or the assigned memento reports a
/// change of its own.
/// </summary>
public sealed class ExtruderPMaterial : INotifyPropertyChanged
{
    private int index;
    private MaterialPMemento? material;
    private PropertyChangedEventHandler? propertyChangedHandler;

    [ExcludeFromCodeCoverage]
    [JsonProperty]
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
            // The equality check above means setting the same index raises nothing; a real change
            // is announced with "", meaning all properties.
            this.OnPropertyChanged("");
        }
    }

    [JsonProperty]
    public MaterialPMemento? Material
    {
        get
        {
            return this.material;
        }
        set
        {
            // Null is ignored, so the memento can be replaced but never removed through this
            // setter.
            if (value == null)
            {
                return;
            }
            // Unsubscribing before the swap stops the replaced memento from still triggering
            // notifications here.
            if (this.material != null)
            {
                this.material.PropertyChanged -= this.OnMaterialPropertyChanged;
            }
            this.material = value;
            this.OnPropertyChanged("");
            this.material.PropertyChanged += this.OnMaterialPropertyChanged;
        }
    }

    [ExcludeFromCodeCoverage]
    private void OnMaterialPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Forwards any child notification as a whole-object change, dropping the child's property
        // name.
        this.OnPropertyChanged("");
    }

    public event PropertyChangedEventHandler? PropertyChanged
    {
        add
        {
            PropertyChangedEventHandler? combined;
            PropertyChangedEventHandler? previous;
            PropertyChangedEventHandler? propertyChangedEventHandler = this.propertyChangedHandler;
            // Retries until CompareExchange confirms no other thread replaced the handler list
            // between the read and the write.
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
                remaining = (PropertyChangedEventHandler?)Delegate.Remove(previous, value);
                propertyChangedEventHandler = Interlocked.CompareExchange(ref this.propertyChangedHandler, remaining, previous);
            }
            while (propertyChangedEventHandler != previous);
        }
    }

    private void OnPropertyChanged([CallerMemberName] string? caller = null)
    {
        // The local copy guards against the list becoming null after the check.
        var propertyChanged = this.propertyChangedHandler;
        if (propertyChanged == null)
        {
            return;
        }
        propertyChanged(this, new(caller));
    }
}
