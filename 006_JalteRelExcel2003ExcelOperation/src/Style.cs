/*
 * Wraps one Excel Style. Init builds a Font wrapper and a BorderCollection for the style at the
 * same time. Index and Delete find this style in its owning StyleCollection by name, so
 * _ParentCollection must be assigned before they are used. Dispose drops the child wrappers,
 * releases the style's COM reference and suppresses finalization.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;


namespace JalteRel.Excel2003.ExcelOperation
{
    public class Style : IDisposable
    {
        private Excel.Style _StyleCOM = null;
        /// <summary>
        /// Null until assigned; Index and Delete read through it without checking.
        /// </summary>
        internal StyleCollection _ParentCollection = null;
        private Font _Font = null;
        private BorderCollection _Borders = null;

        /// <summary>
        /// 样式类型构造函数
        /// </summary>
        /// <param name="ExcelObj">样式类型对象</param>
        public Style(Excel.Style ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Style ExcelObj)
        {
            _StyleCOM = ExcelObj;
            // Init creates this Font wrapper once and does not refresh it unless ComObject is
            // reassigned.
            _Font = new Font(ExcelObj.Font);
            _Borders = new BorderCollection(ExcelObj.Borders);
        }

        ~Style()
        {
            Dispose();
        }

        /// <summary>
        /// 边框集合
        /// </summary>
        public BorderCollection Borders
        {
            get { return _Borders; }
        }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string Name
        {
            get { return _StyleCOM.Name; }
        }

        /// <summary>
        /// 样式编号
        /// </summary>
        public int Index
        {
            get
            {
                // Linear search by name that returns the first match's zero-based position, for
                // example 2 for the third style, and -1 when no style matches.
                for (int i = 0; i < _ParentCollection.Count; i++)
                {
                    if (_ParentCollection[i].Name == this.Name)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// 删除当前样式
        /// </summary>
        public void Delete()
        {
            // Passes the position found by Index, which is -1 when no name matches, to the
            // collection's Delete.
            _ParentCollection.Delete(this.Index);
        }

        /// <summary>
        /// 当前样式的字体类型
        /// </summary>
        public Font Font
        {
            get { return _Font; }
            // Replaces only the wrapper held here; nothing is written to the Excel style's font.
            set { _Font = value; }
        }

        public bool AddIndent
        {
            get { return _StyleCOM.AddIndent; }
            set { _StyleCOM.AddIndent = value; }
        }

        public bool BuiltIn
        {
            get { return _StyleCOM.BuiltIn; }
        }

        public bool FormulaHidden
        {
            get { return _StyleCOM.FormulaHidden; }
            set { _StyleCOM.FormulaHidden = value; }
        }

        public bool WrapText
        {
            get { return (bool)_StyleCOM.WrapText; }
            set { _StyleCOM.WrapText = value; }
        }

        public string NumberFormat
        {
            get { return _StyleCOM.NumberFormat; }
            set { _StyleCOM.NumberFormat = value; }
        }

        public Excel.XlOrientation Orientation
        {
            get { return _StyleCOM.Orientation; }
            set { _StyleCOM.Orientation = value; }
        }

        public Excel.XlHAlign HorizontalAlignment
        {
            get { return _StyleCOM.HorizontalAlignment; }
            set { _StyleCOM.HorizontalAlignment = value; }
        }

        public Excel.XlVAlign VerticalAlignment
        {
            get { return _StyleCOM.VerticalAlignment; }
            set { _StyleCOM.VerticalAlignment = value; }
        }

        public Excel.Style ComObject
        {
            get { return _StyleCOM; }
            set { Init(value); }
        }

        public void Dispose()
        {
            // The Font and Borders wrappers are dropped without being disposed.
            _ParentCollection = null;
            _Font = null;
            _Borders = null;
            if (_StyleCOM != null && Marshal.IsComObject(_StyleCOM))
            {
                Marshal.ReleaseComObject(_StyleCOM);
                _StyleCOM = null;
            }
            GC.SuppressFinalize(this);
            GC.Collect();
        }

    }
}
