using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace Galrivia.EasyTables.Util.Excel
{
	/// <summary>
	/// Communication object
	/// </summary>
	public class BaseObject : IDisposable
	{
		/// <summary>
		/// Stored native object
		/// </summary>
		protected object excelObject = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public BaseObject(object theExcelObject)
		{
			this.excelObject = theExcelObject;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public BaseObject()
		{ }

		/// <summary>
		/// Disposal function 
		/// </summary>
		/// <param name="theObject"></param>
		public static void disposeObject(object theObject)
		{
			if (theObject != null)
			{
				// Null is accepted and ignored. Each wrapper in this file releases its own COM
				// object this way on Dispose.
				Marshal.ReleaseComObject(theObject);
				theObject = null;
			}
		}

		/// <summary>
		/// Dispose() code
		/// </summary>
		public virtual void Dispose()
		{
			// Derived classes release their child wrappers first and call this last.
			disposeObject(this.excelObject);
		}

		/// <summary>
		/// Access the stored native object.
		/// </summary>
		public object ExcelObject
		{
			get { return excelObject; }
		}

		/// <summary>
		/// Set a property in the native object
		/// </summary>
		/// <param name="thePropertyName"></param>
		/// <param name="theValue"></param>
		public void setProperty(string thePropertyName, object theValue)
		{
			// These are late-bound calls by name. A misspelled member name fails only when called,
			// with an exception from InvokeMember.
			excelObject.GetType().InvokeMember(thePropertyName, BindingFlags.PutDispProperty, null, excelObject, new object[] { theValue });
		}

		/// <summary>
		/// Access property in the native object
		/// </summary>
		/// <param name="thePropertyName"></param>
		/// <returns></returns>
		public object getProperty(string thePropertyName)
		{
			return excelObject.GetType().InvokeMember(thePropertyName, BindingFlags.GetProperty, null, excelObject, null);
		}

		/// <summary>
		/// Access property in the native object with 1 parameter
		/// </summary>
		/// <param name="thePropertyName"></param>
		/// <param name="theParam1"></param>
		/// <returns></returns>
		public object getProperty(string thePropertyName, object theParam1)
		{
			return excelObject.GetType().InvokeMember(thePropertyName, BindingFlags.GetProperty, null, excelObject, new object[] { theParam1 });
		}
		
		/// <summary>
		/// Access property in the native object with 2 parameters
		/// </summary>
		/// <param name="thePropertyName"></param>
		/// <param name="theParam1"></param>
		/// <param name="theParam2"></param>
		/// <returns></returns>
		public object getProperty(string thePropertyName, object theParam1, object theParam2)
		{
			return excelObject.GetType().InvokeMember(thePropertyName, BindingFlags.GetProperty, null, excelObject, new object[] { theParam1, theParam2 });
		}
		
		/// <summary>
		/// Call method in the native object with no parameters
		/// </summary>
		/// <param name="theMethodName"></param>
		/// <returns></returns>
		public object invokeMethod(string theMethodName)
		{
			return excelObject.GetType().InvokeMember(theMethodName, BindingFlags.InvokeMethod, null, excelObject, null);
		}

		/// <summary>
		/// Call method in the native object with 1 parameters
		/// </summary>
		/// <param name="theMethodName"></param>
		/// <param name="theParam1"></param>
		/// <returns></returns>
		public object invokeMethod(string theMethodName, object theParam1)
		{
			return excelObject.GetType().InvokeMember(theMethodName, BindingFlags.InvokeMethod, null, excelObject, new object[] { theParam1 });
		}
	}

	/// <summary>
	/// Encapsulation of one or more ranges for setting/getting it values
	/// </summary>
	public class Values
	{
		private Sheet sheet = null; //Parent sheet
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theSheet"></param>
		public Values(Sheet theSheet)
		{
			sheet = theSheet;
		}

		/// <summary>
		/// User access operator (setter, getter)
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public object this[string theIndex]
		{
			set
			{
				// Each get or set fetches a fresh range and releases it in finally. No COM
				// reference outlives the call, even when the property call throws.
				object aRange = sheet.getRange(theIndex);
				try
				{
					aRange.GetType().InvokeMember("Value", BindingFlags.PutDispProperty, null, aRange, new object[] { value });
				}
				finally
				{
					BaseObject.disposeObject(aRange);
				}
			}
			get
			{
				object aRange = sheet.getRange(theIndex);
				try
				{
					return aRange.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, aRange, null);
				}
				finally
				{
					BaseObject.disposeObject(aRange);
				}
			}
		}
	}
	
	/// <summary>
	/// Encapsulation of font in one or more ranges
	/// </summary>
	public class Font : BaseObject
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Font(object theExcelObject)
			: base(theExcelObject)
		{ }

		/// <summary>
		/// Is font bold?
		/// </summary>
		public bool Bold
		{
			get { return Convert.ToBoolean(getProperty("Bold")); }
			set { setProperty("Bold", value); }
		}
		
		/// <summary>
		/// Is font italic?
		/// </summary>
		public bool Italic
		{
			get { return Convert.ToBoolean(getProperty("Italic")); }
			set { setProperty("Italic", value); }
		}

		/// <summary>
		/// Is font underlined?
		/// </summary>
		public bool Underline
		{
			get { return Convert.ToInt32(getProperty("Underline")) != -4142; } //-4142: xlUnderlineStyleNone
			set { setProperty("Underline", value); }
		}

		/// <summary>
		/// Font size
		/// </summary>
		public int Size
		{
			get { return Convert.ToInt32(getProperty("Size")); }
			set { setProperty("Size", value); }
		}

		/// <summary>
		/// Font name
		/// </summary>
		public string Name
		{
			get { return Convert.ToString(getProperty("Name")); }
			set { setProperty("Name", value); }
		}

		/// <summary>
		/// Font color
		/// </summary>
		public System.Drawing.Color Color
		{
			get { return ColorTranslator.FromOle(Convert.ToInt32(getProperty("Color"))); }
			set { setProperty("Color", ColorTranslator.ToOle(value)); }
		}
	}
	
	/// <summary>
	/// Encapsulation of border in one or more ranges
	/// </summary>
	public class Border : BaseObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Border(object theExcelObject)
			: base(theExcelObject)
		{ }

		/// <summary>
		/// Color of border
		/// </summary>
		public System.Drawing.Color Color
		{
			get { return ColorTranslator.FromOle(Convert.ToInt32(getProperty("Color"))); }
			set { setProperty("Color", ColorTranslator.ToOle(value)); }
		}

		/// <summary>
		/// Weight of border
		/// </summary>
		public Excel.xlBorderWeight Weight
		{
			// The uint cast keeps the 32-bit pattern, so negative ints read back map onto the
			// large enum members. For example, -4138 becomes 4294963158.
			get { return (Excel.xlBorderWeight)(uint)(Convert.ToInt32(getProperty("Weight"))); }
			set 
			{ 
				// On the way out, members above int.MaxValue are sent as negative ints (value
				// minus 2^32).
				setProperty("Weight", (int)(uint)value);
			}
		}

		/// <summary>
		/// LineStyle of border
		/// </summary>
		public Excel.xlLineStyle LineStyle
		{
			get { return (Excel.xlLineStyle)(uint)(Convert.ToInt32(getProperty("LineStyle"))); }
			set 
			{
				setProperty("LineStyle", (int)(uint)value);
			}
		}
	}
	
	/// <summary>
	/// Encapsulation of borders in one or more ranges
	/// </summary>
	public class Borders
	{
		private Range range = null; //Parent range
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theRange"></param>
		public Borders(Range theRange)
		{
			range = theRange;
		}

		/// <summary>
		/// User access operator (getter only)
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Border this[Excel.xlBordersIndex theIndex]
		{
			get
			{
				// Every access returns a new Border around a fresh COM object. The caller must
				// dispose it, since Borders holds nothing to release.
				return new Border(range.getBorder(theIndex));
			}
		}
	}
	
	/// <summary>
	/// Encapsulation of interior in one or more ranges
	/// </summary>
	public class Interior : BaseObject
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Interior(object theExcelObject)
			: base(theExcelObject)
		{ }

		/// <summary>
		/// Color of interior
		/// </summary>
		public System.Drawing.Color Color
		{
			get { return ColorTranslator.FromOle(Convert.ToInt32(getProperty("Color"))); }
			set { setProperty("Color", ColorTranslator.ToOle(value)); }
		}
	}
	
	/// <summary>
	/// Encapsulation of range in a sheet
	/// </summary>
	public class Range : BaseObject
	{
		private Font font = null; //Range font
		private Interior interior = null; //Range interior
		private Borders borders = null; //Range borders

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Range(object theExcelObject)
			: base(theExcelObject)
		{
			// Font and Interior are fetched once here and released in Dispose. The Borders helper
			// holds no COM object.
			this.font = new Font(getProperty("Font"));
			this.interior = new Interior(getProperty("Interior"));
			this.borders = new Borders(this);
		}

		/// <summary>
		/// Dispose code
		/// </summary>
		public override void Dispose()
		{
			// Children are released before the range itself.
			if (this.font != null) font.Dispose();
			if (this.interior != null) interior.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Access the border of the range as native object
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public object getBorder(Excel.xlBordersIndex theIndex)
		{
			// The index goes through the same uint-to-int conversion as the enum properties.
			return getProperty("Borders", (int)(uint)theIndex);
		}

		/// <summary>
		/// Access borders object
		/// </summary>
		public Borders Borders
		{
			get { return this.borders; }
		}

		/// <summary>
		/// Access range value
		/// </summary>
		public object Value
		{
			get { return getProperty("Value"); }
			set { setProperty("Value", value); }
		}

		/// <summary>
		/// Access font object
		/// </summary>
		public Font Font
		{
			get { return this.font; }
			set { this.font = value; }
		}

		/// <summary>
		/// Access interior object
		/// </summary>
		public Interior Interior
		{
			get { return this.interior; }
			set { this.interior = value; }
		}

		/// <summary>
		/// Enum for Horizontal Alignment
		/// </summary>
		public Excel.xlHAlign HorizontalAlignment
		{
			get { return (Excel.xlHAlign)(uint)(Convert.ToInt32(getProperty("HorizontalAlignment"))); }
			set { 
				setProperty("HorizontalAlignment", (int)(uint)value);
			}
		}

		/// <summary>
		/// Column width for range
		/// </summary>
		public int ColumnWidth
		{
			get { return Convert.ToInt32(getProperty("ColumnWidth")); }
			set { setProperty("ColumnWidth", value); }
		}
	}
	
	/// <summary>
	/// Encapsulation of one or more ranges
	/// </summary>
	public class Ranges
	{
		private Sheet sheet = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theSheet"></param>
		public Ranges(Sheet theSheet)
		{
			sheet = theSheet;
		}

		/// <summary>
		/// User access operator (getter only)
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Range this[string theIndex]
		{
			get
			{
				return new Range(sheet.getRange(theIndex));
			}
		}

		/// <summary>
		/// Access range as a block
		/// </summary>
		/// <param name="theIndex"></param>
		/// <param name="theIndex2"></param>
		/// <returns></returns>
		public Range this[string theIndex, string theIndex2]
		{
			get
			{
				return new Range(sheet.getRange(theIndex, theIndex2));
			}
		}
	}
	
	/// <summary>
	/// Encapsulation of a sheet in a workbook
	/// </summary>
	public class Sheet : BaseObject
	{
		/// <summary>
		/// Index 0 is 'Z' so that a remainder of 0 picks Z, because column letters have no zero
		/// digit.
		/// </summary>
		private static string csA1 = "ZABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private static int ciA1 = 26;
		private Values values = null;
		private Ranges ranges = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Sheet(object theExcelObject)
			: base(theExcelObject)
		{
			this.values = new Values(this);
			this.ranges = new Ranges(this);
		}

		/// <summary>
		/// Access range as native object
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public object getRange(string theIndex)
		{
			return getProperty("Range", indexFromR1C1ToA1(theIndex));
		}

		/// <summary>
		/// Access merged range as native object
		/// </summary>
		/// <param name="theIndex"></param>
		/// <param name="theIndex2"></param>
		/// <returns></returns>
		public object getRange(string theIndex, string theIndex2)
		{
			return getProperty("Range", indexFromR1C1ToA1(theIndex), indexFromR1C1ToA1(theIndex2));
		}

		/// <summary>
		/// Indication if index is in R1C1 format 
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns></returns>
		public static bool isIndexR1C1(string theValue)
		{
			if (string.IsNullOrEmpty(theValue)) return false;

			// This test is case-sensitive and loose. Any text starting with "R" and containing "C"
			// counts, and if it is not R1C1 it reaches int.Parse and throws FormatException.
			// "r1c1" and A1 references pass through unchanged.
			return (theValue.StartsWith("R") && theValue.Contains("C"));
		}

		/// <summary>
		/// Convert column from R1C1 format into A1-format 
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns></returns>
		public static string columnFromR1C1ToA1(int theValue)
		{
			//Excel column names: A ... Z, AA ... AZ, BA ... 
			string aResult = "";
			int aCi = 0;
			while (theValue > 0)
			{
				// Worked examples: 26 gives remainder 0, so "Z", then quotient 1 minus 1 is 0,
				// result "Z". 27 gives "AA". 52 gives remainder 0, so "Z", then quotient 2 minus 1
				// gives "A", result "AZ". Zero or below returns an empty string.
				aCi = theValue % ciA1;
				aResult = csA1[aCi] + aResult;
				theValue = theValue / ciA1;
				if (aCi == 0) theValue--;
			}
			return aResult;
		}

		/// <summary>
		/// Convert index from R1C1 format into A1-format 
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns></returns>
		public static string indexFromR1C1ToA1(string theValue)
		{
			if (isIndexR1C1(theValue))
			{
				// The first C splits row from column. For example, "R3C28" gives column 28 as "AB"
				// and row "3", result "AB3".
				int aIndexC = theValue.IndexOf("C");
				int aIndexC2 = int.Parse(theValue.Substring(aIndexC + 1));
				int aIndexR = int.Parse(theValue.Substring(1, aIndexC - 1));
				return columnFromR1C1ToA1(aIndexC2) + aIndexR.ToString();
			}
			else return theValue;
		}

		/// <summary>
		/// Access of "Values" object
		/// </summary>
		public Values Values
		{
			get { return values; }
		}

		/// <summary>
		/// Access of "Ranges" object
		/// </summary>
		public Ranges Ranges
		{
			get { return ranges; }
		}
	}
	
	/// <summary>
	/// Encapsulation of sheets in a workbook
	/// </summary>
	public class Sheets : BaseObject
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Sheets(object theExcelObject)
			: base(theExcelObject)
		{ }

		/// <summary>
		/// User access operator (getter only) for native sheet by name
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Sheet this[string theIndex]
		{
			get
			{
				return new Sheet(getProperty("Item", theIndex));
			}
		}

		/// <summary>
		/// User access operator (getter only) for native sheet by index
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Sheet this[int theIndex]
		{
			get
			{
				return new Sheet(getProperty("Item", theIndex));
			}
		}

		/// <summary>
		/// Add new sheet to the workbook
		/// </summary>
		/// <returns></returns>
		public Sheet Add()
		{
			return new Sheet(invokeMethod("Add"));
		}

		/// <summary>
		/// Number of sheets in the workbook
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return Convert.ToInt32(getProperty("Count"));
		}
	}
	
	/// <summary>
	/// Encapsulation of a workbook in Excel
	/// </summary>
	public class Workbook : BaseObject
	{
		private Sheets sheets = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Workbook(object theExcelObject)
			: base(theExcelObject)
		{
			sheets = new Sheets(getProperty("Sheets"));
		}

		/// <summary>
		/// Dispose workbook code
		/// </summary>
		public override void Dispose()
		{
			if (sheets != null) sheets.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Save the changes and close current workbook
		/// </summary>
		/// <param name="theApplyChanges"></param>
		public void Close(bool theApplyChanges)
		{
			invokeMethod("Close", theApplyChanges);
		}

		/// <summary>
		/// Save the workbook
		/// </summary>
		public void Save()
		{
			invokeMethod("Save");
		}

		/// <summary>
		/// Save the workbook with new name
		/// </summary>
		/// <param name="theFileName"></param>
		public void SaveAs(string theFileName)
		{
			invokeMethod("SaveAs", theFileName);
		}

		/// <summary>
		/// Access sheets in the workbook
		/// </summary>
		public Sheets Sheets
		{
			get { return this.sheets; }
		}

		/// <summary>
		/// Active sheet in a workbook
		/// </summary>
		/// <returns></returns>
		public Sheet ActiveSheet()
		{
			return new Sheet(getProperty("ActiveSheet"));
		}
	}
	
	/// <summary>
	/// Encapsulation of workbooks in Excel
	/// </summary>
	public class Workbooks : BaseObject
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theExcelObject"></param>
		public Workbooks(object theExcelObject)
			: base(theExcelObject)
		{ }

		/// <summary>
		/// User access operator (getter only, by name)
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Workbook this[string theIndex]
		{
			get
			{
				return new Workbook(getProperty("Item", theIndex));
			}
		}

		/// <summary>
		/// User access operator (getter only, by index)
		/// </summary>
		/// <param name="theIndex"></param>
		/// <returns></returns>
		public Workbook this[int theIndex]
		{
			get
			{
				return new Workbook(getProperty("Item", theIndex));
			}
		}

		/// <summary>
		/// Add workbook
		/// </summary>
		/// <returns></returns>
		public Workbook Add()
		{
			return new Workbook(invokeMethod("Add"));
		}

		/// <summary>
		/// Add workbook from template
		/// </summary>
		/// <param name="theFileName"></param>
		/// <returns></returns>
		public Workbook AddFromTemplate(string theFileName)
		{
			return new Workbook(invokeMethod("Add", theFileName));
		}

		/// <summary>
		/// Open workbook from the file
		/// </summary>
		/// <param name="theFileName"></param>
		/// <returns></returns>
		public Workbook OpenFromFile(string theFileName)
		{
			return new Workbook(invokeMethod("Open", theFileName));
		}

		/// <summary>
		/// Number of workbooks opened on Excel
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return Convert.ToInt32(getProperty("Count"));
		}
	}
	
	/// <summary>
	/// Encapsulation of Excel application
	/// </summary>
	public class Excel : BaseObject
	{
		public enum xlBorderWeight : uint
		{
			xlHairline = 1,
			xlMedium = 4294963158,
			xlThick = 4,
			xlThin = 2
		}

		public enum xlBordersIndex : uint
		{
			xlDiagonalDown = 5,
			xlDiagonalUp = 6,
			xlEdgeBottom = 9,
			xlEdgeLeft = 7,
			xlEdgeRight = 10,
			xlEdgeTop = 8,
			xlInsideHorizontal = 12,
			xlInsideVertical = 11
		}

		public enum xlHAlign : uint
		{
			xlHAlignCenter = 4294963188,
			xlHAlignCenterAcrossSelection = 7,
			xlHAlignDistributed = 4294963179,
			xlHAlignFill = 5,
			xlHAlignGeneral = 1,
			xlHAlignJustify = 4294963166,
			xlHAlignLeft = 4294963165,
			xlHAlignRight = 4294963144
		}

		public enum xlLineStyle : uint
		{
			xlContinuous = 1,
			xlDash = 4294963181,
			xlDashDot = 4,
			xlDashDotDot = 5,
			xlDot = 4294963178,
			xlDouble = 4294963177,
			xlLineStyleNone = 4294963154,
			xlSlantDashDot = 13
		}

		public enum xlReferenceStyle : uint
		{
			xlA1 = 1,
			xlR1C1 = 4294963146
		}

		public enum xlWindowState : uint
		{
			xlMaximized = 4294963159,
			xlMinimized = 4294963156,
			xlNormal = 4294963153
		}

		private static string APP_PROG_ID = "Excel.Application";
		private Workbooks workbooks = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Excel()
		{
			try
			{
				// Attaches to an already running Excel if there is one. If that throws, a new
				// instance is started from the ProgID.
				excelObject = Marshal.GetActiveObject(APP_PROG_ID);
			}
			catch
			{
				Type aType = Type.GetTypeFromProgID(APP_PROG_ID);
				excelObject = Activator.CreateInstance(aType);
			}
			// The Workbooks wrapper is built once and released in Dispose before the application
			// object.
			workbooks = new Workbooks(getProperty("Workbooks"));
		}

		/// <summary>
		/// Dispose function
		/// </summary>
		public override void Dispose()
		{
			if (workbooks != null) workbooks.Dispose();
			base.Dispose();
			// Passing true lets the runtime collect before returning, so wrappers that were never
			// disposed can be reclaimed.
			GC.GetTotalMemory(true);
		}

		/// <summary>
		/// Find and kill all Excel processes
		/// </summary>
		public static void KillAllExcelProcesses()
		{
			// Kills every process named excel, including instances this class did not start, along
			// with any unsaved work in them.
			Process[] aProcesses = Process.GetProcessesByName("excel");
			foreach (Process aProcess in aProcesses)
			{
				aProcess.Kill();
			}
		}

		/// <summary>
		/// Is Excel visible?
		/// </summary>
		public bool Visible
		{
			get { return Convert.ToBoolean(getProperty("Visible")); }
			set { setProperty("Visible", value); }
		}

		/// <summary>
		/// Is Excel alone in Windows taskbar?
		/// </summary>
		public bool UserControl
		{
			get { return Convert.ToBoolean(getProperty("UserControl")); }
			set { setProperty("UserControl", value); }
		}

		/// <summary>
		/// Is screen updating?
		/// </summary>
		public bool ScreenUpdating
		{
			get { return Convert.ToBoolean(getProperty("ScreenUpdating")); }
			set { setProperty("ScreenUpdating", value); }
		}

		/// <summary>
		/// Are Exvel alerts active?
		/// </summary>
		public bool DisplayAlerts
		{
			get { return Convert.ToBoolean(getProperty("DisplayAlerts")); }
			set { setProperty("DisplayAlerts", value); }
		}

		/// <summary>
		/// State of Excel window
		/// </summary>
		public xlWindowState WindowState
		{
			get { return (xlWindowState)(uint)(Convert.ToInt32(getProperty("WindowState"))); }
			set 
			{
				setProperty("WindowState", (int)(uint)value);
			}
		}

		/// <summary>
		/// Index ref syle in Excel (A1 - R1C1)
		/// </summary>
		public xlReferenceStyle ReferenceStyle
		{
			get { return (xlReferenceStyle)(uint)(Convert.ToInt32(getProperty("ReferenceStyle"))); }
			set 
			{
				setProperty("ReferenceStyle", (int)(uint)value);
			}
		}

		/// <summary>
		/// Access of "Workbooks" object
		/// </summary>
		public Workbooks Workbooks
		{
			get { return workbooks; }
		}

		/// <summary>
		/// Copy content of Data grid into Excel
		/// </summary>
		/// <param name="theDataGridView"></param>
		/// <param name="theStartRow"></param>
		/// <param name="theStartColumn"></param>
		/// <param name="theColumnsHeaders"></param>
		public static void dataGridViewToExcel(DataGridView theDataGridView, int theStartRow, int theStartColumn, ArrayList theColumnsHeaders, EventHandler theProcessingEvent)
		{
			//Create Excel
			using (Excel aExcel = new Excel())
			{
				try
				{
					// The Item lookup below needs at least one workbook. The added workbook's
					// wrapper is released at once. Excel collections are 1-based.
					if (aExcel.Workbooks.Count() == 0) aExcel.Workbooks.Add().Dispose();
					// Start values of zero or below are clamped to row or column 1.
					if (theStartRow <= 0) theStartRow = 1;
					if (theStartColumn <= 0) theStartColumn = 1;

					using (Workbook aWorkbook = aExcel.Workbooks[1])
					using (Sheet aSheet = aWorkbook.ActiveSheet())
					{
						//Content of DataGridView

						//Start from the below of table
						int aRow = theStartRow;
						int aColumn = theStartColumn;

						//Header of table
						foreach (DataGridViewColumn aDataGridViewColumn in theDataGridView.Columns)
						{
							// This filter must stay identical to the one in the data loop, or
							// values land under the wrong headers.
							bool aVisibility = aDataGridViewColumn.Visible;
							if (aVisibility && (theColumnsHeaders != null)) aVisibility = theColumnsHeaders.Contains(aDataGridViewColumn.HeaderText);

							if (aVisibility)
							{
								string aColumnA1 = Sheet.columnFromR1C1ToA1(aColumn);
								using (Range aColRange = aSheet.Ranges[String.Format("{0}:{0}", aColumnA1)])
								{
									// Pixels are divided by 7 with integer division, so a
									// 140-pixel column gets width 20.
									aColRange.ColumnWidth = aDataGridViewColumn.Width / 7;
								}
								using (Range aRange = aSheet.Ranges[String.Format("R{0}C{1}", aRow, aColumn)])
								{
									aRange.Value = aDataGridViewColumn.HeaderText;
									aRange.Font.Bold = true;
									aRange.HorizontalAlignment = xlHAlign.xlHAlignCenter;
								}
								aColumn++;
							}
						}

						//Next row under header
						aRow = aRow + 2;

						//Table - one row per iteration (selected rows, or all rows if none selected)
						ICollection aSource = null;
						// Data starts two rows below the header, leaving one empty row. Selected
						// rows are exported when any exist, otherwise all rows.
						DataGridViewSelectedRowCollection aSelectedRows = theDataGridView.SelectedRows;
						if (aSelectedRows.Count > 0) aSource = aSelectedRows; else aSource = theDataGridView.Rows;

						foreach (DataGridViewRow aDataGridViewRow in aSource)
						{
							aColumn = theStartColumn;
							foreach (DataGridViewColumn aDataGridViewColumn in theDataGridView.Columns)
							{
								bool aVisibility = aDataGridViewColumn.Visible;
								if (aVisibility && (theColumnsHeaders != null)) aVisibility = theColumnsHeaders.Contains(aDataGridViewColumn.HeaderText);

								if (aVisibility)
								{
									DataGridViewCell aDataGridViewCell = aDataGridViewRow.Cells[aDataGridViewColumn.Index];
									string aVal = "";
									if (aDataGridViewCell.Value != null && aDataGridViewCell.Value != DBNull.Value)
									{
										// Decimals are written from the raw Value, so the grid's
										// display formatting is not applied to them. Other types
										// use FormattedValue. Null and DBNull become an empty
										// string, and every cell is written as a string.
										if (aDataGridViewCell.ValueType == typeof(decimal)) aVal = aDataGridViewCell.Value.ToString(); else aVal = aDataGridViewCell.FormattedValue.ToString();
									}
									aSheet.Values[String.Format("R{0}C{1}", aRow, aColumn)] = aVal;
									aColumn++;
								}
							}
							// The sender is the grid row index as a boxed int, and the event args
							// are null.
							if (theProcessingEvent != null) theProcessingEvent(aDataGridViewRow.Index, null);
							aRow++;
						}
					}
				}
				finally
				{
					// This runs even when the export throws, so Excel is left visible before the
					// using block disposes the wrappers.
					aExcel.ScreenUpdating = true;
					aExcel.Visible = true;
				}
			}
		}
	}
}
