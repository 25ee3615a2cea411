/*
 * A typed list of Cell objects built on CollectionBase, which also reports the smallest and
 * largest row and column used by its cells. Add and Insert point each cell's parentCollection at
 * this list, and Remove clears it, so Cell.Index can look itself up. The four bound properties
 * scan every cell on each read and return -1 for an empty list. Add, Insert and Remove write to
 * InnerList directly, which skips CollectionBase's OnInsert hook. The type check therefore runs
 * only for inserts made through the IList interface.
 */
using System;
using System.Collections.Generic;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
   public class CellCollection : System.Collections.CollectionBase
    {
        #region 成员
        /// <summary>
        /// 使用索引标记获取集合中相应的单元格
        /// </summary>
        public Cell this[int index]
        {
            get
            {
                // ArrayList throws ArgumentOutOfRangeException for an index outside 0..Count-1.
                return (Cell)this.InnerList[index];
            }
            set
            {
                // Writes straight to InnerList. The new cell's parentCollection is not set, and
                // the replaced cell keeps its link to this list.
                this.InnerList[index] = value;
            }
        }
        /// <summary>
        /// 最大的行
        /// </summary>
        public int MaxRowIndex
        {
            get
            {
                // -1 marks "no cell seen yet", so an empty list returns -1. For rows 3, 1 and 5
                // the running value goes 3, 3, 5 and the result is 5. The results only make sense
                // for indexes of 0 or more, because a cell at -1 would look like the empty marker.
                int maxRow = -1;
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (maxRow == -1)
                    {
                        maxRow = ((Cell)this.InnerList[i]).RowIndex;
                    }
                    else if (maxRow < ((Cell)this.InnerList[i]).RowIndex)
                    {
                        maxRow = ((Cell)this.InnerList[i]).RowIndex;
                    }

                }
                return maxRow;
            }
        }
        /// <summary>
        /// 最小的行
        /// </summary>
        public int MinRowIndex
        {
            get
            {
                // Same scan as MaxRowIndex but keeps the smaller value. For rows 3, 1 and 5 it
                // goes 3, 1, 1 and returns 1.
                int minRow = -1;
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (minRow == -1)
                    {
                        minRow = ((Cell)this.InnerList[i]).RowIndex;
                    }
                    else if (minRow > ((Cell)this.InnerList[i]).RowIndex)
                    {
                        minRow = ((Cell)this.InnerList[i]).RowIndex;
                    }

                }
                return minRow;
            }
        }
        /// <summary>
        /// 最大的列
        /// </summary>
        public int MaxColumnIndex
        {
            get
            {
                // Column version of MaxRowIndex. For columns 2, 7 and 4 it returns 7, or -1 when
                // the list is empty.
                int maxCol = -1;
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (maxCol == -1)
                    {
                        maxCol = ((Cell)this.InnerList[i]).ColumnIndex;
                    }
                    else if (maxCol < ((Cell)this.InnerList[i]).ColumnIndex)
                    {
                        maxCol = ((Cell)this.InnerList[i]).ColumnIndex;
                    }

                }
                return maxCol;
            }

        }
        /// <summary>
        /// 最小的列
        /// </summary>
        public int MinColumnIndex
        {
            get
            {
                // Column version of MinRowIndex. For columns 2, 7 and 4 it returns 2, or -1 when
                // the list is empty.
                int minCol = -1;
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (minCol == -1)
                    {
                        minCol = ((Cell)this.InnerList[i]).ColumnIndex;
                    }
                    else if (minCol > ((Cell)this.InnerList[i]).ColumnIndex)
                    {
                        minCol = ((Cell)this.InnerList[i]).ColumnIndex;
                    }

                }
                return minCol;
            }
        }
        #endregion
        #region 类方法

        /// <summary>
        /// 进行单元格集合类型验证
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            // The type must match exactly, so a subclass of Cell is rejected. A null value throws
            // NullReferenceException at GetType before anything is added.
            if (value.GetType() != typeof(Cell))
            {
                throw new Exception("本集合不支持该类型项目！");
            }
           
            base.OnInsert(index, value);
        }
        /// <summary>
        /// 插入元素
        /// </summary>
        /// <param name="index">索引位置</param>
        /// <param name="value">待插入的元素</param>
        public void Insert(int index, Cell value)
        {
            // The back-link is written before the list changes, so a null cell fails here and
            // leaves the list unchanged.
            value.parentCollection = this;
            this.InnerList.Insert(index, value);
        }

        /// <summary>
        /// 删除元素
        /// </summary>
        /// <param name="value">待删除元素</param>
        public void Remove(Cell value)
        {
             // The link is cleared before removal, whether or not the cell is in this list.
             // ArrayList.Remove does nothing when the item is absent.
             value.parentCollection = null;
            this.InnerList.Remove(value);
        }
        /// <summary>
        /// 获得元素在集合中的索引位置
        /// </summary>
        /// <param name="value">元素</param>
        public int IndexOf(Cell value)
        {
            // ArrayList.IndexOf compares with Equals, which for Cell as shown is reference
            // identity. It returns -1 when the cell is absent.
            return this.InnerList.IndexOf(value);
        }
        #endregion

        

        /// <summary>
        /// 添加单元格
        /// </summary>
        /// <param name="value">待添加的单元格</param>
        public int Add(Cell value)
        {
             // ArrayList.Add returns the new item's position, which equals the count before the
             // add. Adding to an empty list returns 0.
             value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
