using System;

namespace InvoiceAssistant.AutomaticInvoicing
{
	/// <summary>
	/// 发票处理接口
	/// </summary>
	public interface InvoiceFactory
	{
		/// <summary>
		/// 发票行上限大小
		/// </summary>
		Decimal AmountUpperLimit
		{
			get;
			set;
		}

		/// <summary>
		/// 发票集合类
		/// </summary>
		InvoiceCollection InvoiceList
		{
			// Read only, so implementations own the collection and callers fill it in place.
			get;
		}

		/// <summary>
		/// 发票税额是否含税
		/// </summary>
		bool IsIncludeTaxAmount
		{
			get;
			set;
			
		}

		/// <summary>
		/// 接口是否支持清单
		/// </summary>
		bool IsSupportList
		{
			get;
			set;
		}

		/// <summary>
		/// 接口是否支持所有的税目开具
		/// </summary>
		bool IsSupportAllTaxRate
		{
			get;
			set;
		}

		/// <summary>
		/// 把整个发票明细集合按行数限制输出成多个Xml文件
		/// </summary>
		/// <param name="xmlFileName">输出xml文件名</param>
		string[] OutputMultipleXmlFile(string xmlFileName);

		/// <summary>
		/// 把整个发票明细集合按行数不限制输出成一个Xml文件
		/// </summary>
		/// <param name="xmlFileName">输出xml文件名</param>
		void OutputSingleXmlFile(string xmlFileName);
	}
}
