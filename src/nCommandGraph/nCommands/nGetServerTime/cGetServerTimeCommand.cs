using System.Collections.Generic;
using Newtonsoft.Json;

namespace nCommandGraph.nCommands.nGetServerTime
{
	/// <summary>
	/// Bu Class'in Implement Etmesi Gereken Interface
	/// </summary>
	public interface IGetServerTimeReceiver
	{
		/// <summary>
		/// Receives the server time exactly as the reply's ServerTime field gives it.
		/// </summary>
		void ReceiveGetServerTime(cGetServerTimeData _Data);
	}
	
	/// <summary>
	/// Server Time Handler'in Imzasi
	/// </summary>
	public delegate void OnGetServerTimeHandler(cGetServerTimeData _Data);

	/// <summary>
	/// Server Time Class'i
	/// </summary>
	public class cGetServerTimeCommand : cBaseCommand
	{
		/// <summary>
		/// Bildirim gonderilecek alıcıların listesi.
		/// </summary>
		private List<IGetServerTimeReceiver> ReceiverList;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public cGetServerTimeCommand() 
			: base(nCommandIDs.CommandIDs.GetServerTime)
		{
			// The base constructor has already added this command to CommandGraph.CommandList.
			ReceiverList = new List<IGetServerTimeReceiver>();
		}
		
		/// <summary>
		/// Bir Server Time Cevabi Alindiginda Calisacak Handler
		/// </summary>
		public event OnGetServerTimeHandler OnGetServerTime = delegate(cGetServerTimeData _Data) { };

		/// <summary>
		/// Interpret Fonksiyonu
		/// Gelen Datayi Buradaki Class'a Cevirir
		/// </summary>
		/// <param name="_Data"></param>
		/// <returns></returns>
		public override object Interpret(object _Data)
		{
			// For example, {"ServerTime":1234} yields 1234. A missing field leaves 0.
			cGetServerTimeData _GetServerTimeData = JsonConvert.DeserializeObject<cGetServerTimeData>(_Data.ToString());
			
			// Interface receivers are notified first, in connection order, and event subscribers
			// after them.
			for (int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveGetServerTime(_GetServerTimeData);
			}
			
			// Never null, because the event starts with an empty delegate.
			OnGetServerTime(_GetServerTimeData);
			
			return _GetServerTimeData;
		}
		
		/// <summary>
		/// Connect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesine ekler
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Connect (IGetServerTimeReceiver _Receiver)
		{
			// Duplicates are not checked, so a receiver connected twice is notified twice.
			ReceiverList.Add (_Receiver);
		}
		
		/// <summary>
		/// Disconnect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesinden cikartir
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Disconnect (IGetServerTimeReceiver _Receiver)
		{
			// Removes only the first occurrence of the receiver.
			ReceiverList.Remove (_Receiver);
		}
	}
	
	/// <summary>
	/// Server Time Bilgisinin Oldugu Class
	/// </summary>
	public class cGetServerTimeData
	{
		// Server Time
		public long ServerTime;
	}
}
