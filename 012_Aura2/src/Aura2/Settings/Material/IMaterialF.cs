namespace Aura2.Settings.Material;

public interface IMaterialF
{
}
