/*
 * Describes one named worksheet and owns its CellCollection, which is created in the constructor.
 * The collection is exposed read-only, so cells are changed in place. The parentCollection link
 * kept by SheetCollection lets Index report the sheet's position.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class Sheet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Sheet()
            : this("")
        {

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">Sheet的名称</param>
        public Sheet(string name)
        {
            this.name = name;
            // Each sheet gets its own empty cell collection, so Cells is not null after
            // construction.
            this.cells = new CellCollection();
        }
        private string name;
        /// <summary>
        /// Sheet的名称
        /// </summary>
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

        private CellCollection cells;
        /// <summary>
        /// 单元格集合
        /// </summary>
        public CellCollection Cells
        {
            get
            {
                return cells;
            }
        }
        /// <summary>
        /// Kept by the owning SheetCollection. Index reads it.
        /// </summary>
        internal SheetCollection parentCollection;
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// 父级单元格集合
        /// </summary>
        public SheetCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }
        /// <summary>
        /// 在父级集合中的位置
        /// </summary>
        public int Index
        {
            get
            {
                // Returns -1 when the sheet is not in a collection.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }
}
