// Stand-in for devDept Eyeshot's devDept.Eyeshot.Block: a named group of entities with a base
// point, referenced from other blocks through BlockReference.
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot;

public class Block
{
    public Block(string name)
    {
        Name = name;
    }

    public string Name { get; }
    public List<Entity> Entities { get; } = [];
    public Point3D BasePoint { get; set; } = new();
}
