/*
 * Maps a runtime Type to a FieldTypes tag through one ordered chain of tests. Exact matches for
 * primitives, vectors, arrays and resource types come first. Then come assignability, enum and
 * generic-entity tests, then types registered through AddExtension, and last a name test on the
 * base type. The first test that matches wins, so the order decides ambiguous types, and anything
 * unmatched yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.API
{
    public class FieldTypeMap
    {
        /// <summary>
        /// Shared by all callers in the process; a type added twice is stored once, and nothing
        /// here removes entries.
        /// </summary>
        private static HashSet<Type> extensions = new HashSet<Type>();
        public static void AddExtension(Type type)
        {
            extensions.Add(type);
        }

        public static FieldTypes GetFieldType(System.Type type)
        {
            if(type == typeof(float)) return FieldTypes.Float;
            if(type == typeof(bool)) return FieldTypes.Bool;
            if(type == typeof(int)) return FieldTypes.Integer;
            if(type == typeof(uint)) return FieldTypes.UInteger;
            if(type == typeof(long)) return FieldTypes.Integer64;
            if(type == typeof(ulong)) return FieldTypes.UInteger64;

            if(type == typeof(Vector4)) return FieldTypes.Vector4;
            if(type == typeof(Vector3)) return FieldTypes.Vector;
            if(type == typeof(Vector2)) return FieldTypes.Vector2;
            if(type == typeof(Vector2d)) return FieldTypes.Vector2d;
            if(type == typeof(Vector3d)) return FieldTypes.Vector3d;

            if(type == typeof(string)) return FieldTypes.String;
            if(type == typeof(double)) return FieldTypes.Double;
            if(type == typeof(int[])) return FieldTypes.MultiInteger;
            if(type == typeof(uint[])) return FieldTypes.MultiUInteger;
            if(type == typeof(float[])) return FieldTypes.MultiFloat;
            if(type == typeof(double[])) return FieldTypes.MultiDouble;

            if(type == typeof(Vector2i)) return FieldTypes.Vector2i;
            // Vector arrays and the matching IEnumerable interfaces below map to the same Multi
            // tags, so either declaration style gives one result.
            if(type == typeof(Vector2[])) return FieldTypes.MultiVector2;
            if(type == typeof(Vector3[])) return FieldTypes.MultiVector3;
            if(type == typeof(Vector4[])) return FieldTypes.MultiVector4;

            if(type == typeof(Quaternion)) return FieldTypes.Rotation;

            if(type == typeof(IEnumerable<Vector2>)) return FieldTypes.MultiVector2;
            if(type == typeof(IEnumerable<Vector3>)) return FieldTypes.MultiVector3;
            if(type == typeof(IEnumerable<Vector4>)) return FieldTypes.MultiVector4;
            if(type == typeof(IEnumerable<int>)) return FieldTypes.MultiInteger;
            if(type == typeof(IEnumerable<float>)) return FieldTypes.MultiFloat;

            if(type == typeof(IEnumerable<string>)) return FieldTypes.MultiString;


            if(type == typeof(Color)) return FieldTypes.Color;
            if(type == typeof(Matrix4)) return FieldTypes.Matrix4;
            if(type == typeof(TextureHandle)) return FieldTypes.Texture;
            if(type == typeof(Resources.Texture)) return FieldTypes.Texture;
            if(type == typeof(Resources.Asset)) return FieldTypes.Asset;
            if(type == typeof(ModelHandle)) return FieldTypes.Model;
            if(type == typeof(Resources.Model)) return FieldTypes.Model;
    
            // Catches any other string sequence, such as List<string> or string[], which the exact
            // IEnumerable<string> test above misses.
            if(typeof(IEnumerable<string>).IsAssignableFrom(type)) return FieldTypes.MultiString;
            if(typeof(Entity).IsAssignableFrom(type)) return FieldTypes.Entity;

            // Any enum type lands here. A null type throws here, because the earlier equality and
            // IsAssignableFrom tests just return false for null.
            if(type.IsSubclassOf(typeof(System.Enum))) return FieldTypes.Enum;
            if(type == typeof(Resources.Mesh)) return FieldTypes.Mesh;
            if(typeof(Resources.Buffer).IsAssignableFrom(type)) return FieldTypes.Buffer;
            if(type == typeof(Resources.MaterialInstance)) return FieldTypes.MaterialInstance;
            if(type == typeof(Resources.MaterialInstance[])) return FieldTypes.MaterialInstances;

            // Matches only a closed IEnumerable<T> whose T is Entity or derives from it, such as
            // IEnumerable<Entity>. A List<Entity> is not itself IEnumerable<>, so it falls through
            // to Unknown.
            if(type.IsGenericType && type.GetGenericTypeDefinition() == 
                typeof(IEnumerable<int>).GetGenericTypeDefinition() 
                && typeof(Entity).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                return FieldTypes.MultiEntity;
            }
            
            // Checked after every built-in test, so registering a type already mapped above, such
            // as float, has no effect.
            if(extensions.Contains(type)) return FieldTypes.Extension;

            // Compares the full name of the direct base type only, not Type identity.
            if(type.BaseType?.FullName == "Lormemex.Cogs.Resources.Buffer") return FieldTypes.Buffer;

            return FieldTypes.Unknown;
        }
    }
}
