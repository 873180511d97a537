/*
 * Stores a triangle as a list of 3D vertices.
 */
using System.Text.Json.Serialization;

namespace Aura.Models.Entities;

public class Triangle
{
	public List<Point3D> Vertices { get; set; }

	/// <summary>
	/// Starts with an empty list with room for three vertices.
	/// </summary>
	public Triangle()
	{
		Vertices = new List<Point3D>(3);
	}
	
	public Triangle(Point3D v1, Point3D v2, Point3D v3)
	{
		Vertices = new List<Point3D>(3) { v1, v2, v3 };
	}
}
