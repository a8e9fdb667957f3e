/*
 * Lays out one particle as a vertex, with position, velocity, a color holding four random 0-1
 * values and a time, plus the declaration that maps those fields for the device.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

internal struct ParticleVertex
{
    public Vector3 Position;
    public Vector3 Velocity;
    public Color Random; // Use a Color to pass (Random, ERandom, BRandom, GRandom) because the type ensures a Vector4 and 0-1.
    public float Time;

    /// <summary>
    /// In 4-byte units: 3 + 3 floats, one packed color and one float make 8, or 32 bytes per
    /// vertex.
    /// </summary>
    public const int SizeInBytes = 8 * 4;

    /// <summary>
    /// Offsets 0, 12, 24 and 28 follow the field order; velocity is exposed as Normal and time as
    /// TextureCoordinate.
    /// </summary>
    public static readonly VertexElement[] VertexElements =
    {
        new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
        new VertexElement(3 * 4, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
        new VertexElement(6 * 4, VertexElementFormat.Color, VertexElementUsage.Color, 0),
        new VertexElement(7 * 4, VertexElementFormat.Single, VertexElementUsage.TextureCoordinate, 0)
    };

}
