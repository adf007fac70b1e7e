/*
 * Holds one py_zy row as string fields, numeric ones included; it has no methods.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 培养专业(py_zy)的一行
	/// </summary>
	public class PY_ZYDetails
	{
		public string ZYDM;
		public string MC;
		public string JWZYDM;
		public string JC;
		public string YWMC;
		public string XZ;
		public string ZXF;
		public string XWXF;
		public string xzb;
		public string sfbszy;
	}
}
