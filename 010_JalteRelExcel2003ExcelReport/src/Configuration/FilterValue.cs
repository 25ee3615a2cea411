/*
 * A text and value pair, with a back-reference to the FilterValueCollection that holds it. Index
 * asks that collection for the pair's position.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class FilterValue
    {
        /// <summary>
        /// Both Text and Value start as "".
        /// </summary>
        public FilterValue()
            : this("", "")
        {
        }
        /// <summary>
        /// Not set in this class. The owning FilterValueCollection is expected to fill it before
        /// Index can return anything other than -1.
        /// </summary>
        internal FilterValueCollection _ParentCollection;

        private string _HeaderName = "";
        private string _Value;
        private FilterValueCollection _SubCollection = new FilterValueCollection();
        public FilterValue(string text, string value)
        {
            this._HeaderName = text;
            this._Value = value;
        }

        public string Text
        {
            // Text is stored in the _HeaderName field.
            get { return _HeaderName; }
            set { _HeaderName = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public FilterValueCollection ParentCollection
        {
            get { return _ParentCollection; }
        }

        public int Index
        {
            get
            {
                // Returns -1 when the pair has no parent collection.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }
}
