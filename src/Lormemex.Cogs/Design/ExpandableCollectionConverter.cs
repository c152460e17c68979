/*
 * Lets a property grid expand an array or other IList property into one row per element.
 * ExpandableCollectionConverter shows the collection as the text "(Collection)". When the row is
 * expanded, it builds one ExpandableCollectionPropertyDescriptor for each index. Each descriptor
 * keeps the list and its index and reads the element from the list whenever asked. Its value and
 * type therefore follow later changes to that slot.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Lormemex.Cogs.Design
{
    class ExpandableCollectionPropertyDescriptor : PropertyDescriptor
    {
        private IList collection = null;
        private readonly int index = -1;

        /// <summary>
        /// idx must be a valid index into coll, because the base constructor calls GetDisplayName
        /// immediately and that indexes the list.
        /// </summary>
        public ExpandableCollectionPropertyDescriptor ( IList coll, int idx )
            : base ( GetDisplayName ( coll, idx ), null )
        {
            this.collection = coll;
            this.index = idx;
        }

        public override bool SupportsChangeEvents => true;

        static string GetDisplayName ( IList list, int index )
        {
            // For index 2 holding a string this gives "[2]  String"; a null element leaves only
            // "[2]  ".
            return "[" + index.ToString () + "]  " + list [ index ]?.GetType ().Name;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                return new AttributeCollection ( null );
            }
        }

        public override bool CanResetValue ( object component )
        {
            return true;
        }
        public override Type ComponentType
        {
            get
            {
                return this.collection.GetType ();
            }
        }

        public override object GetValue ( object component )
        {
            return this.collection [ this.index ];
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override string Name
        {
            get
            {
                return this.index.ToString ();
            }
        }

        public override Type PropertyType
        {
            get
            {
                // A null element falls back to object, so the grid still has a type to show.
                return this.collection [ this.index ]?.GetType () ?? typeof ( object );
            }
        }

        public override void ResetValue ( object component )
        {
        }

        public override bool ShouldSerializeValue ( object component )
        {
            return true;
        }

        public override void SetValue ( object component, object value )
        {
        }
    }

    class ExpandableCollectionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo ( ITypeDescriptorContext context, CultureInfo culture, object value, Type destType )
        {
            if ( destType == typeof ( string ) )
            {
                return "(Collection)";
            }
            return base.ConvertTo ( context, culture, value, destType );
        }

        public override PropertyDescriptorCollection GetProperties ( ITypeDescriptorContext context, object value, Attribute [] attributes )
        {
            var list = value as IList;
            var pdc = new PropertyDescriptorCollection ( null );
            // Rows follow list order, one per element; an empty list yields an empty collection,
            // so nothing expands.
            for ( int i = 0 ; i < list.Count ; i++ )
            {
                pdc.Add ( new ExpandableCollectionPropertyDescriptor ( list, i ) );
            }

            return pdc;
        }
    }
}
