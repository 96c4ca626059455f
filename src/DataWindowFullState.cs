/*
 * Holds a byte array of full DataWindow state in a Blob. Code outside the assembly can build one
 * only through FromByteArray, and ToByteArray hands back the same array it holds.
 */
namespace Sybase.DataWindow
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public sealed class DataWindowFullState : Blob
	{
#region ----- Constructors/Destructors -----

		private DataWindowFullState()
		{
		}

		/// <summary>
		/// The formatter calls this when deserializing; a stream without the Data entry leaves the
		/// array null.
		/// </summary>
		private DataWindowFullState(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		internal DataWindowFullState(byte[] arrayData) : base(arrayData)
		{
		}
		#endregion Constructors/Destructors

		#region ----- Public Methods -----

		/// <summary>
		/// For serialization of this object
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}

		public byte[] ToByteArray()
		{
			return m_dataArray;
		}

		public static DataWindowFullState FromByteArray(byte[] arrayData)
		{
			if (arrayData == null || arrayData.Length == 0)
			{
				return null;
			}
			return new DataWindowFullState(arrayData);
		}
		#endregion Public Methods
	}
}
