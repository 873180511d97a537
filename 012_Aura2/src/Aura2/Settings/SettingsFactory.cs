/*
 * Builds every settings object the program uses, from saved-state mementos and their observers to
 * extruders and per-feature settings such as brim, infill, inset, skirt and support. A single
 * shared factory comes from GetInstance, which lazily creates a SynchronizedSettingsFactory the
 * first time it is called. The generic CreateItem methods choose one of four memento classes: the
 * parameterless one decides from the requested interface type, and the other from the runtime type
 * of an existing item. Both pass the factory itself into the new memento. The CreateNew methods
 * that take no arguments pair each new memento with a freshly built observer. Their overloads that
 * take a memento copy it without an observer.
 */
namespace Aura2.Settings;

using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.Settings.Entities.Brim;
using Aura2.Settings.Entities.Infill;
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Entities.Overhang;
using Aura2.Settings.Entities.Skirt;
using Aura2.Settings.Entities.Support;
using Aura2.Settings.Material;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;

/// <summary>
/// Settings factory.
/// </summary>
[ExcludeFromCodeCoverage]
public class SettingsFactory : ISettingsFactory
{
    /// <summary>
    /// Declared as SettingsFactory but assigned a SynchronizedSettingsFactory, so that type must
    /// derive from this class. Every GetInstance caller shares this one instance after the first
    /// call.
    /// </summary>
    private static SettingsFactory synchronizedSettingsFactory;

    /// <summary>
    /// Get the Settings factory.
    /// </summary>
    /// <returns>The Settings factory.</returns>
    public static ISettingsFactory GetInstance()
    {
        #pragma warning disable IDE0011
        // Creation happens only while the field is still null; later calls skip this block and
        // return the stored instance.
        if (synchronizedSettingsFactory == null )
        {
            synchronizedSettingsFactory = new SynchronizedSettingsFactory();
        }
        #pragma warning restore IDE0011
        return synchronizedSettingsFactory;
    }

    /// <inheritdoc/>
    public IMaterialP CreateMaterialP(IMaterialPMemento memento) => new MaterialP(memento);

    /// <inheritdoc/>
    public T CreateItem<T>() where T : class, ISettingsMemento
    {
        // Matching compares T for exact equality with each interface type. Requesting a concrete
        // class such as MaterialPMemento, or any other memento interface, matches none of the
        // branches and reaches the throw below.
        var type = typeof(T);
        #pragma warning disable S1066 // This looks so much cleaner.
        if (type == typeof(IMaterialPMemento))
        #pragma warning restore S1066
        {
            // The cast goes through object because the compiler cannot convert a concrete class
            // straight to an unconstrained generic T. The check above makes the cast succeed at
            // runtime.
            return (T)(object)new MaterialPMemento(this);
        }
        if (type == typeof(IMaterialFMemento))
        {
            return (T)(object)new MaterialFMemento(this);
        }
        if (type == typeof(IPrinterMemento))
        {
            return (T)(object)new PrinterMemento(this);
        }
        if (type == typeof(IProfileMemento))
        {
            return (T)(object)new ProfileMemento(this);
        }
        // Reached for any T other than the four memento interfaces tested above.
        throw new NotImplementedException();
    }

    /// <inheritdoc/>
    #pragma warning disable S3776 // This just obscures the goal of the function.
    public T CreateItem<T>(T item)
        where T : class, ISettingsMemento
    {
        // Dispatch is on the runtime type of item, and the first match wins. If one object
        // implements several of these interfaces, the earlier branch decides which memento class
        // is built. A null item matches no pattern and reaches the throw.
        if  (item is IMaterialPMemento materialP)
        {
            // Unlike the non-generic CreateItem overloads below, this copy also receives the
            // factory as its first argument.
            return (T)(object)new MaterialPMemento(this, materialP);
        }
        if  (item is IMaterialFMemento materialF)
        {
            return (T)(object)new MaterialFMemento(this, materialF);
        }
        if  (item is IPrinterMemento printer)
        {
            return (T)(object)new PrinterMemento(this, printer);
        }
        if  (item is IProfileMemento profile)
        {
            return (T)(object)new ProfileMemento(this, profile);
        }
        // Reached for a null item or for an item implementing none of the four interfaces.
        throw new NotImplementedException();
    }
    #pragma warning restore S3776

    /// <inheritdoc/>
    public IMaterialPMemento CreateItem(IMaterialPMemento item) =>
        new MaterialPMemento(item);

    /// <inheritdoc/>
    public IMaterialFMemento CreateItem(IMaterialFMemento item) =>
        new MaterialFMemento(item);

    /// <inheritdoc/>
    public IPrinterMemento CreateItem(IPrinterMemento item) =>
        new PrinterMemento(item);

    /// <inheritdoc/>
    public IProfileMemento CreateItem(IProfileMemento item) =>
        new ProfileMemento(item);

    /// <inheritdoc/>
    public IMaterialPMemento CreateNewMaterialPMemento()
    {
        // A new memento built here is returned together with an observer. The copy overload below
        // constructs no observer.
        var result = new MaterialPMemento();
        // The observer is not kept by the factory, so any effect it has on result must come from
        // its constructor, which receives the memento.
        new MaterialPMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IMaterialPMemento CreateNewMaterialPMemento(IMaterialPMemento memento) =>
        new MaterialPMemento(memento);

    /// <inheritdoc/>
    public IMaterialF CreateMaterialF(IMaterialFMemento memento) => new MaterialF(memento);

    /// <inheritdoc/>
    public IMaterialFMemento CreateNewMaterialFMemento()
    {
        // This follows the same memento-then-observer pattern as CreateNewMaterialPMemento, using
        // the MaterialF types.
        var result = new MaterialFMemento();
        new MaterialFMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IMaterialFMemento CreateNewMaterialFMemento(IMaterialFMemento memento) =>
        new MaterialFMemento(memento);

    /// <inheritdoc/>
    public IPrinterMemento CreateNewPrinter()
    {
        // A new printer memento gets an observer. CreateNewPrinter(IPrinterMemento) copies an
        // existing memento without one.
        var result = new PrinterMemento();
        new PrinterMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IPrinterMemento CreateNewPrinter(IPrinterMemento memento) =>
        new PrinterMemento(memento);

    /// <inheritdoc/>
    public IExtruderPMemento CreateNewExtruderP()
    {
        // Extruder mementos have no copy overload in this factory, so each one created here comes
        // with a new observer attached.
        var result = new ExtruderPMemento();
        new ExtruderPMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IExtruderPFMemento CreateNewExtruderPF()
    {
        // Mirrors CreateNewExtruderP, using the PF extruder memento and observer types.
        var result = new ExtruderPFMemento();
        new ExtruderPFMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IProfileMemento CreateNewProfile()
    {
        // Profiles follow the same pattern: a fresh profile has an observer, while one built by
        // CreateNewProfile(IProfileMemento) or CreateItem does not.
        var result = new ProfileMemento();
        new ProfileMementoObserver(result);
        return result;
    }

    /// <inheritdoc/>
    public IProfileMemento CreateNewProfile(IProfileMemento memento) =>
        new ProfileMemento(memento);

    /// <inheritdoc/>
    public ILayupRule CreateNewLayupRule() => new LayupRule();

    /// <inheritdoc/>
    public ILayupRule CreateNewLayupRule(ILayupRule layupRule) => new LayupRule(layupRule);

    /// <inheritdoc/>
    public IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento() =>
        new GlobalVariableSettingsMemento();

    /// <inheritdoc/>
    public IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento(IGlobalVariableSettingsMemento globalVariableSettingsMemento) =>
        new GlobalVariableSettingsMemento(globalVariableSettingsMemento);

    /// <inheritdoc/>
    public ISessionMemento CreateSessionMemento() => new SessionMemento(this);

    /// <inheritdoc/>
    public IHolder CreateHolder() => new Holder();

    /// <inheritdoc/>
    public IExtruderP CreatExtruderP(IMaterialP material, IExtruderPMemento extruder) => new ExtruderP(material, extruder);

    /// <inheritdoc/>
    public IExtruderPF CreatExtruderPF(IMaterialP materialP, IMaterialF materialF, IExtruderPFMemento extruder) => new ExtruderPF(materialP, materialF, extruder);

    /// <inheritdoc/>
    public Entities.IGlobalSettings CreateGlobalSettings(ISessionMemento memento) =>
        new GlobalSettings(memento);

    /// <inheritdoc/>
    public IBrimSettings CraeteBrimSettings(ISessionMemento memento, IExtruderP extruderP, IExtrusionCalculator calculator) =>
        new BrimSettings(memento, extruderP, calculator);

    /// <inheritdoc/>
    public IInfillSettings CreateInfillSettings(ISessionMemento memento) => new InfillSettings(memento);

    /// <inheritdoc/>
    public IOverhangInfillSettings CreateOverhangInfillSettings(ISessionMemento memento, IInset0PlasticSettings inset0Plastic, IInsetXPlasticSettings insetXPlasticSettings) =>
        new OverhangInfillSettings(memento, inset0Plastic, insetXPlasticSettings);

    /// <inheritdoc/>
    public IOverhangInsetSettings CreateOverhangInsetSettings(ISessionMemento memento) =>
        new OverhangInsetSettings(memento);

    /// <inheritdoc/>
    public IInfillPlasticSolidSettings CreateInfillPlasticSolidSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings) =>
        new InfillPlasticSolidSettings(memento, extruder, calculator, infillSettings);

    /// <inheritdoc/>
    public IInfillPlasticCellularSettings CreateInfillPlasticCellularSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings) =>
        new InfillPlasticCelullarSettings(memento, extruder, calculator, infillSettings);

    /// <inheritdoc/>
    public IInfillFiberSettings CreateInfillFiberSettings(ISessionMemento memento, IExtruderPF extruder) =>
        new InfillFiberSettings(memento, extruder);

    /// <inheritdoc/>
    public IInfillFiberSettingsBase CreateInfillFiberSolidSettings(ISessionMemento memento, IExtrusionCalculator calculator) => new InfillFiberSolidSettings(memento, calculator);

    /// <inheritdoc/>
    public IInfillFiberSettingsBase CreateInfillFiberCellularSettings(ISessionMemento memento, IExtrusionCalculator calculator) => new InfillFiberCellularSettings(memento, calculator);

    /// <inheritdoc/>
    public IInsetSettings CreateInsetSettings() => new InsetSettings();

    /// <inheritdoc/>
    public IInset0PlasticSettings CreateInset0PlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator) => new Inset0PlasticSettings(memento, extruder, calculator);

    /// <inheritdoc/>
    public IInsetXPlasticSettings CreateInsetXPlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator) => new InsetXPlasticSettings(memento, extruder, calculator);

    /// <inheritdoc/>
    public IInsetFiberSettings CreateInsetFiberSettings(ISessionMemento memento, IExtruderPF extruderPf, IExtrusionCalculator calculator) => new InsetFiberSettings(memento, extruderPf, calculator);

    /// <inheritdoc/>
    public ISkirtSettings CreateSkirtSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator) => new SkirtSettings(memento, extruder, calculator);

    /// <inheritdoc/>
    public ISupportCalculatedSettings CreateSupportCalculatedSettings(ISessionMemento memento, IExtruderP extruder, IExtruderP interfaceExtruder, IExtrusionCalculator calculator, IInset0PlasticSettings inset0Plastic) =>
        new SupportCalculatedSettings(memento, extruder, interfaceExtruder, calculator, inset0Plastic);
}
