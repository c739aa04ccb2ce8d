// Stand-in for Vectrosity, the line renderer: a VectorLine keeps its points, colour, width, layer
// and end cap; there is no screen, so Draw and Draw3D draw nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous,
        Discrete,
        Points
    }

    public enum EndCap
    {
        Mirror
    }

    public enum Joins
    {
        None
    }

    public class VectorLine
    {
        /// <summary>The end caps registered by name, with their textures.</summary>
        private static readonly Dictionary<string, Texture2D[]> endCaps = new Dictionary<string, Texture2D[]>();

        public string name;
        public List<Vector3> points3;
        public List<Vector2> points2;
        public Texture texture;
        public float lineWidth;
        public Color color = Color.white;
        public LineType lineType;
        public Joins joins;
        public int layer;
        public string endCap;

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType = LineType.Discrete)
            : this(name, texture, width, lineType)
        {
            points3 = points;
        }

        /// <summary>A line in screen space.</summary>
        public VectorLine(string name, List<Vector2> points, Texture texture, float width, LineType lineType = LineType.Discrete)
            : this(name, texture, width, lineType)
        {
            points2 = points;
        }

        private VectorLine(string name, Texture texture, float width, LineType lineType)
        {
            this.name = name;
            this.texture = texture;
            lineWidth = width;
            this.lineType = lineType;
        }

        public static void SetEndCap(string name, EndCap capType, params Texture2D[] textures)
        {
            endCaps[name] = textures;
        }

        public void Draw()
        {
        }

        public void Draw3D()
        {
        }

        public static void Destroy(ref VectorLine line)
        {
            line = null;
        }
    }
}
