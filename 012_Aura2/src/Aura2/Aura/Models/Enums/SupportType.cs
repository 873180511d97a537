/*
 * Support kinds: normal, tree, shell or hybrid; NORMAL is the default.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum SupportType
    {
        NORMAL,  //Обычная 
        TREE,   //Древовидная 
        SHELL,
        HYBRID
    }
}
