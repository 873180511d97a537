namespace Aura2.Settings.LayupData;

public interface IRegionData
{
}
