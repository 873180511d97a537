namespace Aura2.Settings.Material;

public interface IMaterialP
{
}
