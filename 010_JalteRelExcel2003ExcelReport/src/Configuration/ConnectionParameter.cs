/*
 * Holds the name and value of one connection parameter and can report its own position. Index asks
 * ParentCollection for that position and returns -1 while the link is null. The link field is
 * internal, so it can be set only from code in this assembly.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class ConnectionParameter
    {
        private string name;
        private string value;
        internal ConnectionParameterCollection parentCollection;

        /// <summary>
        /// Starts with an empty name and value and no parent.
        /// </summary>
        public ConnectionParameter() : this("", "") { }

        public ConnectionParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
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
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ConnectionParameterCollection ParentCollection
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
                // A parameter that has been removed or never added has no link and reports -1.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }
}
