/*
 * Gives typed access to a DataRec payload. The constructor deserializes Data.Data into Value once,
 * and edits stay in Value until UpdateData serializes them back. A missing record or payload
 * starts from new V().
 */
using System;

namespace SyneLin.WsLib
{
	public class DataWrapper<V> where V : class, new()
	{
		public DataWrapper(DataRec data)
		{
			Data = data;
			ReadValue();
		}

		public DataRec Data { get; private set; }
		public V Value { get; set; }

		public void UpdateData()
		{
			Data.Data = SyneLin.Common.DataSerializer<V>.WriteBIN(Value);
		}

		void ReadValue()
		{
			if (Data?.Data != null)
				Value = SyneLin.Common.DataSerializer<V>.ReadBIN(Data.Data);
			else
				Value = new V();
		}

		public TypeValue Type
		{
			// Unlike DataRec.TypeValue, an unknown name throws here instead of falling back to
			// Object.
			get { return (TypeValue)Enum.Parse(typeof(TypeValue), Data.Type); }
			set { Data.Type = value.ToString(); }
		}
		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
