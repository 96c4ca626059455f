/*
 * Keeps one byte array for its subclasses and moves it through .NET serialization under the entry
 * name Data. The internal Length and Data properties read it back, and Length treats a null array
 * as 0.
 */
namespace Sybase.DataWindow
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public abstract class Blob: ISerializable
	{
		#region ----- Class attributes -----

		protected byte[] m_dataArray;
		#endregion ClassAttributes

		#region ----- Constructors/Destructors -----

		protected Blob()
		{
			m_dataArray = null;
		}
		protected Blob(byte[] dataArray)
		{
			m_dataArray = dataArray;
		}

		protected Blob(SerializationInfo info, StreamingContext context)
		{
			try
			{
				// A stream with no Data entry makes GetValue throw, and the catch below then
				// leaves the array null. GetObjectData writes no entry for a null array, so null
				// survives a round trip this way.
				m_dataArray = (byte[])info.GetValue("Data", typeof(byte[]));
			}
			catch (Exception)
			{
				m_dataArray = null;
			}
		}
		
		#endregion Constructors/Destructors

		#region ----- Properties -----

		internal int Length
		{
			get
			{
				return m_dataArray == null? 0: m_dataArray.Length;
			}
		}

		internal byte[] Data
		{
			get
			{
				return m_dataArray;
			}
		}
		#endregion Properties

		#region ----- Public Methods -----

		/// <summary>
		/// For serialization of this object
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (m_dataArray != null)
				info.AddValue("Data", m_dataArray, typeof(byte[]));
		}
		#endregion Public methods
	}
}
