using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    // The factories the limits classes build their entries with; each gives the ValueInfo or
    // ValueInfoLimit of its value type, with the arguments in the constructor's order.

    public static class StringValueFactory
    {
        public static ValueInfo<string> Create(Edition edition, string defaultValue) => new ValueInfo<string>(edition, defaultValue);
    }

    public static class BoolValueFactory2
    {
        public static ValueInfo<bool> Create(Edition edition, bool defaultValue) => new ValueInfo<bool>(edition, defaultValue);
    }

    public static class DoubleLimitFactory
    {
        public static ValueInfoLimit<double> Create(Edition edition, double defaultValue, double min, double max) => new ValueInfoLimit<double>(edition, defaultValue, min, max);
    }

    public static class IntLimitFactory
    {
        public static ValueInfoLimit<int> Create(Edition edition, int defaultValue, int min, int max) => new ValueInfoLimit<int>(edition, defaultValue, min, max);
    }

    public static class EditionInfoFactory
    {
        public static ValueInfo<Edition> Create(Edition edition, Edition defaultValue) => new ValueInfo<Edition>(edition, defaultValue);
    }

    public static class InfillTypeFactory
    {
        public static ValueInfo<InfillType> Create(Edition edition, InfillType defaultValue) => new ValueInfo<InfillType>(edition, defaultValue);
    }

    public static class TreeInterfaceInfillInfoFactory
    {
        public static ValueInfo<TreeInterfaceSupportInfillType> Create(Edition edition, TreeInterfaceSupportInfillType defaultValue) => new ValueInfo<TreeInterfaceSupportInfillType>(edition, defaultValue);
    }

    public static class DoubleInfoFactory
    {
        public static ValueInfo<double> Create(Edition edition, double defaultValue) => new ValueInfo<double>(edition, defaultValue);
    }

    public static class FiberPrintOrderInfoFactory
    {
        public static ValueInfo<FiberPrintOrder> Create(Edition edition, FiberPrintOrder defaultValue) => new ValueInfo<FiberPrintOrder>(edition, defaultValue);
    }

    public static class FiberInfillTypeFactory
    {
        public static ValueInfo<FiberInfillType> Create(Edition edition, FiberInfillType defaultValue) => new ValueInfo<FiberInfillType>(edition, defaultValue);
    }

    public static class AnisogridRibPlacementInfoFactory
    {
        public static ValueInfo<AnisogridRibPlacement> Create(Edition edition, AnisogridRibPlacement defaultValue) => new ValueInfo<AnisogridRibPlacement>(edition, defaultValue);
    }

    public static class SupportInfillTypeInfoFactory
    {
        public static ValueInfo<SupportInfillType> Create(Edition edition, SupportInfillType defaultValue) => new ValueInfo<SupportInfillType>(edition, defaultValue);
    }

    public static class SupportTypeInfoFactory
    {
        public static ValueInfo<SupportType> Create(Edition edition, SupportType defaultValue) => new ValueInfo<SupportType>(edition, defaultValue);
    }

    public static class NormalSupportStyleInfoFactory
    {
        public static ValueInfo<NormalSupportStyle> Create(Edition edition, NormalSupportStyle defaultValue) => new ValueInfo<NormalSupportStyle>(edition, defaultValue);
    }

    public static class ClassicSupportBodyInfillTypeInfoFactory
    {
        public static ValueInfo<ClassicSupportBodyInfillType> Create(Edition edition, ClassicSupportBodyInfillType defaultValue) => new ValueInfo<ClassicSupportBodyInfillType>(edition, defaultValue);
    }

    public static class ClassicSupportGenerationModeInfoFactory
    {
        public static ValueInfo<ClassicSupportGenerationMode> Create(Edition edition, ClassicSupportGenerationMode defaultValue) => new ValueInfo<ClassicSupportGenerationMode>(edition, defaultValue);
    }

    public static class ClassicInterfaceSupportInfillTypeInfoFactory
    {
        public static ValueInfo<ClassicInterfaceSupportInfillType> Create(Edition edition, ClassicInterfaceSupportInfillType defaultValue) => new ValueInfo<ClassicInterfaceSupportInfillType>(edition, defaultValue);
    }

    public static class KinematicsValueFactory
    {
        public static ValueInfo<KinematicsType> Create(Edition edition, KinematicsType defaultValue) => new ValueInfo<KinematicsType>(edition, defaultValue);
    }

    public static class PostprocessorValueFactory
    {
        public static ValueInfo<PostprocessorType> Create(Edition edition, PostprocessorType defaultValue) => new ValueInfo<PostprocessorType>(edition, defaultValue);
    }

    public static class MaskTypeFactory
    {
        public static ValueInfo<MaskType> Create(Edition edition, MaskType defaultValue) => new ValueInfo<MaskType>(edition, defaultValue);
    }
}
