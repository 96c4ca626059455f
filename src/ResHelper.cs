using System;

namespace Sybase.DataWindow
{
	//
	// Defines the resource helper. Keeps a cache of the resources. Used by all controls in the assembly.
	//
	/// <summary>
	/// Keeps a cache of the resources. Used by all controls in the assembly.
	/// </summary>
	internal class ResHelper
	{
		internal const string IDS_DataWindowDotNetDescription = "IDS_DataWindowDotNetDescription"; 
		internal const string IDS_DesignerStartingDWBError = "IDS_DesignerStartingDWBError"; 
		internal const string IDS_DesignerSpecifyLibListAndObject = "IDS_DesignerSpecifyLibListAndObject"; 
		internal const string IDS_DataWindowLoadFailed = "IDS_DataWindowLoadFailed"; 
		internal const string IDS_DataWindowNotCreated = "IDS_DataWindowNotCreated"; 
		internal const string IDS_InvalidColumnNumber = "IDS_InvalidColumnNumber"; 
		internal const string IDS_InvalidColumnName = "IDS_InvalidColumnName"; 
		internal const string IDS_InvalidRowNumber = "IDS_InvalidRowNumber"; 
		internal const string IDS_InvalidGraphName = "IDS_InvalidGraphName"; 
		internal const string IDS_InvalidColumnType = "IDS_InvalidColumnType"; 
		internal const string IDS_MethodFailure = "IDS_MethodFailure"; 
		internal const string IDS_MethodFailureWithRC = "IDS_MethodFailureWithRC"; 
		internal const string IDS_MethodFailureWithMessage = "IDS_MethodFailureWithMessage"; 
		internal const string IDS_InvalidExpression = "IDS_InvalidExpression";
		internal const string IDS_InvalidExpressionWithExpression = "IDS_InvalidExpressionWithExpression";
		internal const string IDS_DbError = "IDS_DbError";
		internal const string IDS_IsNotSupported = "IDS_IsNotSupported";
		internal const string IDS_IncompatibleDataWindowForShare = "IDS_IncompatibleDataWindowForShare";

		//
		// Private fields.
		//
		private System.Resources.ResourceManager _ResManager;
		private static ResHelper _Helper;

		//
		// Constructor.
		//
        /// <summary>
        /// Default constructor
        /// </summary>
		private ResHelper()
		{
			// The base name has to match the namespace-qualified name of the embedded .resources
			// file. If it does not, every lookup throws MissingManifestResourceException when it
			// first runs, not here.
			_ResManager = new System.Resources.ResourceManager("Sybase.DataWindow.DataWindow", System.Reflection.Assembly.GetExecutingAssembly());
		}

		//
		// Internal method - GetResHelper. This method is thread-safe.
		//
        /// <summary>Thread-safe method to get the Resource Helper</summary>
        /// <returns>a new instance of the ResHelper, if it's null</returns>
		private static ResHelper GetResHelper()
		{
			if (_Helper == null)
			{
				// Locking typeof(ResHelper) means any code that locks the same Type object
				// contends for this lock. The second null test inside the lock stops two threads
				// that both passed the first test from each creating a ResourceManager.
				lock (typeof(ResHelper))
				{
					if (_Helper == null)
					{
						_Helper = new ResHelper();
					}
				}
			}
			return _Helper;
		}

		//
		// Methods for common datatypes.
		//

		//
		// Private worker for GetObject.
		//
        /// <summary>Private worker for GetObject</summary>
        /// <param name="Culture"><see cref="System.Globalization.CultureInfo"/></param>
        /// <param name="ObjectName">The string representation of the object to find</param>
        /// <returns>the resource object for the requested Culture and object name</returns>
		private static object GetObject(System.Globalization.CultureInfo Culture, string ObjectName)
		{
			ResHelper Helper = GetResHelper();
			// GetResHelper never returns null in the code shown. This check only guards the return
			// value.
			if (Helper == null)
			{
				return null;
			}
			return Helper._ResManager.GetObject(ObjectName, Culture);
		}

		//
		// Does not expose CultureInfo interface.
		//
        /// <summary>Get an object from the Resource Helper</summary>
        /// <param name="ObjectName">The string representation of the object to find</param>
		internal static object GetObject(string ObjectName)
		{
			// A null culture makes ResourceManager use the current UI culture, falling back to
			// neutral resources.
			return ResHelper.GetObject(null, ObjectName);
		}


		//
		// Private worker for GetString.
		//
        /// <summary>Private worker for GetString</summary>
        /// <param name="Culture"><see cref="System.Globalization.CultureInfo"/></param>
        /// <param name="StringName">The string name</param>
		private static string GetString(System.Globalization.CultureInfo Culture, string StringName)
		{
			ResHelper Helper = GetResHelper();
			if (Helper == null)
			{
				return null;
			}
			// This returns null when the name is absent from every culture in the fallback chain.
			// It throws InvalidOperationException if the resource exists but is not a string.
			return Helper._ResManager.GetString(StringName, Culture);
		}


		//
		// Does not expose CultureInfo interface.
		//
        /// <summary>Get a string from the resource helper</summary>
        /// <param name="StringName">Name of the resource string</param>
		internal static string GetString(string StringName)
		{
			return ResHelper.GetString(null, StringName);
		}

		//
		// Private worker for GetInt.
		//
        /// <summary>Private worker for GetInt</summary>
        /// <param name="Culture"><see cref="System.Globalization.CultureInfo"/></param>
        /// <param name="IntName">Name of the int to get from the Resource Manager</param>
		private static int GetInt(System.Globalization.CultureInfo Culture, string IntName)
		{
			ResHelper Helper = GetResHelper();
			if (Helper == null)
			{
				return 0;
			}
			// A missing resource, or one stored as a type other than Int32 (e.g. a string "5" or
			// an Int64), yields 0. A caller cannot tell that from a real 0.
			int retVal = 0;
			object v = Helper._ResManager.GetObject(IntName, Culture);
			if (v is Int32)
			{
				retVal = (int)v;
			}
			return retVal;
		}

		//
		// Does not export CultureInfo interface.
		//
        /// <summary>Get an int from the resource helper</summary>
        /// <param name="IntName">Name of resource string</param>
		internal static int GetInt(string IntName)
		{
			return ResHelper.GetInt(null, IntName);
		}

        /// <summary>Get an image from the manifest given a name</summary>
        /// <param name="ImageName">Name of image</param>
		internal static System.Drawing.Image GetManifestImage(string ImageName)
		{
			System.IO.Stream s;
			System.Drawing.Image b;
			try
			{
                System.Type t = typeof(ResHelper);
				// The lookup is scoped by ResHelper's namespace, so "x.bmp" resolves to
				// "Sybase.DataWindow.x.bmp". A missing name returns a null stream, and
				// Image.FromStream then throws.
				s = t.Assembly.GetManifestResourceStream(t, ImageName);
				b = System.Drawing.Image.FromStream(s);
			}
			catch
			{
				b = null;
			}
			return b;
		}
	}
}
