/*
 * Holds a triangle as a list of 3D vertices. The parameterless constructor starts an empty list
 * with room for three, which callers must fill, while the other constructor sets all three at
 * once.
 */
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json.Serialization;

namespace Aura2.Aura.Models.Entities; 

public class Triangle {
		public List<Point3D> Vertices { get; set; }

		public Triangle() {
            Vertices = new List<Point3D>(3);
		}
		
		public Triangle(Point3D v1, Point3D v2, Point3D v3) {
		    Vertices = new List<Point3D> {v1, v2, v3};
		}
        
    }
