/*
 * Describes one filter in a data source setting: its name, caption text and data type, how its
 * values are shown, and its list of FilterValue choices. ValueStyle, drop-down width, item height
 * and the maximum number of visible items control how the values are shown. Values is created in
 * the constructor and has no setter, so it is never null and callers fill it in place. Index asks
 * ParentCollection for the filter's position and gives -1 when there is no parent.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class Filter
    {
        private string name;
        private string text;
        private DataType type;
        private FilterValueCollection values;
        private FilterStyle valueStyle;
        /// <summary>
        /// Starts at 0 unless it is set; ReadConfiguration always sets it from the DropDownWidth
        /// attribute.
        /// </summary>
        private int dropDownWidth;
        internal FilterCollection parentCollection;

        /// <summary>
        /// Chains to the three-argument constructor with an empty name and text and the String
        /// type.
        /// </summary>
        public Filter() : this("", "", DataType.String) { }
        /// <summary>
        /// Field initializers run before any constructor body, so every Filter starts with an item
        /// height of 12 and 8 visible drop-down items, wherever these lines sit. ReadConfiguration
        /// then overwrites both values from attributes.
        /// </summary>
        private int itemHeight = 12;
        private int maxItems = 8;
        public Filter(string name, string text, DataType type)
        {
            this.name = name;
            this.text = text;
            this.type = type;
            // The only place the choice list is created, so it lives as long as the filter.
            values = new FilterValueCollection();
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public DataType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public FilterValueCollection Values
        {
            get
            {
                return values;
            }
        }

        public FilterStyle ValueStyle
        {
            get
            {
                return valueStyle;
            }
            set
            {
                valueStyle = value;
            }
        }

        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                itemHeight = value;
            }
        }
        public int MaxDropDownItems
        {
            get
            {
                return maxItems;
            }
            set
            {
                maxItems = value;
            }
        }

        public int DropDownWidth
        {
            get
            {
                return dropDownWidth;
            }
            set
            {
                dropDownWidth = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public FilterCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }

        public int Index
        {
            get
            {
                // Returns -1 while the filter belongs to no collection.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }
}
