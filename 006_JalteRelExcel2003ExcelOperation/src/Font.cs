/*
 * Wraps one Excel Font COM object and exposes its properties as typed .NET values. Most getters
 * cast or convert the variant that COM returns. Color converts between System.Drawing colors and
 * Excel's integer color, which stores red in the low byte and blue in the high byte. Dispose
 * releases the COM reference, and the finalizer calls Dispose.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;


namespace JalteRel.Excel2003.ExcelOperation
{
    public class Font : IDisposable
    {
        private Excel.Font _FontCOM = null;

        public Font(Excel.Font ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Font ExcelObj)
        {
            _FontCOM = ExcelObj;
        }

        ~Font()
        {
            Dispose();
        }

        /// <summary>
        /// Swaps the red and blue bytes and drops alpha; for example, Color.Red is 0xFFFF0000 as
        /// ARGB and becomes 0x0000FF, which is 255, with red in the low byte.
        /// </summary>
        private int ARGBToRGB(System.Drawing.Color Color)
        {
            int ret;
            int ARGB = 0;
            int r, g, b;
            ARGB = Color.ToArgb();
            b = ARGB & 0xff;
            g = (ARGB >> 8) & 0xff;
            r = (ARGB >> 16) & 0xff;
            ret = (b << 16) | (g << 8) | r;
            return ret;
        }

        /// <summary>
        /// Reverse of ARGBToRGB: 255 gives r=255, g=0, b=0, which is opaque red. Alpha is always
        /// 255 because FromArgb is given three components.
        /// </summary>
        private System.Drawing.Color RGBToARGB(int RGBValue)
        {
            System.Drawing.Color ret;
            int r,g,b;
            r = RGBValue & 0xff;
            g = (RGBValue >> 8) & 0xff;
            b = (RGBValue >> 16) & 0xff;
            ret = System.Drawing.Color.FromArgb(r, g, b);
            return ret;
        }

        public bool Bold
        {
            // The cast only succeeds when COM returns a boxed bool.
            get { return (bool)_FontCOM.Bold; }
            set { _FontCOM.Bold = value; }
        }

        public System.Drawing.Color Color
        {
            // Convert.ToInt32 accepts whichever numeric type the color variant holds before the
            // bytes are swapped back.
            get { return RGBToARGB(Convert.ToInt32(_FontCOM.Color)); }
            set { _FontCOM.Color = ARGBToRGB(value); }
        }

        public int ColorIndex
        {
            get { return (int)_FontCOM.ColorIndex; }
            set { _FontCOM.ColorIndex = value; }
        }

        public bool Italic
        {
            get { return (bool)_FontCOM.Italic; }
            set { _FontCOM.Italic = value; }
        }

        public string Name
        {
            get { return (string)_FontCOM.Name; }
            set { _FontCOM.Name = value; }
        }

        public bool OutlineFont
        {
            get { return (bool)_FontCOM.OutlineFont; }
            set { _FontCOM.OutlineFont = value; }
        }

        public int Size
        {
            // Fractional point sizes are rounded to an integer with Convert's banker's rounding,
            // so 10.5 reads as 10 and 11.5 reads as 12.
            get { return Convert.ToInt32(_FontCOM.Size); }
            set { _FontCOM.Size = value; }
        }

        public bool Strikethrough
        {
            get { return (bool)_FontCOM.Strikethrough; }
            set { _FontCOM.Strikethrough = value; }
        }

        public bool Subscript
        {
            get { return (bool)_FontCOM.Subscript; }
            set { _FontCOM.Subscript = value; }
        }

        public bool Superscript
        {
            get { return (bool)_FontCOM.Superscript; }
            set { _FontCOM.Superscript = value; }
        }

        public bool Underline
        {
            // Underline comes back as a style constant rather than a bool, so it is compared with the none style.
            get { return Convert.ToInt32(_FontCOM.Underline) != (int)Excel.XlUnderlineStyle.xlUnderlineStyleNone; }
            set { _FontCOM.Underline = value; }
        }

        public Excel.Font ComObject
        {
            get { return _FontCOM; }
            set { Init(value); }
        }

        public void Dispose()
        {
            // Nulling the field after release lets a repeated Dispose skip the release.
            if (_FontCOM != null && Marshal.IsComObject(_FontCOM))
            {
                Marshal.ReleaseComObject(_FontCOM);
                _FontCOM = null;
            }
            GC.SuppressFinalize(this);
            GC.Collect();
        }
    }

}
