using UnityEngine;
using System.Collections.Generic;

namespace nCommandGraph.nCommands.nNoPermission
{
	/// <summary>
	/// Bu Class'in Implement Etmesi Gereken Interface
	/// </summary>
	public interface INoPermissionReceiver
	{
		/// <summary>
		/// Implemented by cCommandInitializer, which shows the update prompt.
		/// </summary>
		void ReceiveNoPermission(cNoPermissionData _Data);
	}

	/// <summary>
	/// No Permission Handler'in Imzasi
	/// </summary>
	public delegate void OnNoPermissionHandler(cNoPermissionData _Data);

	/// <summary>
	/// No Permission Class'i
	/// </summary>
	public class cNoPermissionCommand : cBaseCommand
	{
		/// <summary>
		/// Bildirim gonderilecek alıcıların listesi.
		/// </summary>
		private List<INoPermissionReceiver> ReceiverList;

		/// <summary>
		/// Constructor
		/// </summary>
		public cNoPermissionCommand() 
			: base(nCommandIDs.CommandIDs.NoPermission)
		{
			// The base constructor has already added this command to CommandGraph.CommandList.
			ReceiverList = new List<INoPermissionReceiver>();
		}

		/// <summary>
		/// Bir No Permission Cevabi Alindiginda Calisacak Handler
		/// </summary>
		public event OnNoPermissionHandler OnNoPermission = delegate(cNoPermissionData _Data) { };
		
		/// <summary>
		/// Interpret Fonksiyonu
		/// Gelen Datayi Buradaki Class'a Cevirir
		/// </summary>
		/// <param name="_Data"></param>
		/// <returns></returns>
		public override object Interpret(object _Data)
		{
			// A missing Permission field deserializes as false.
			cNoPermissionData _NoPermissionData = Newtonsoft.Json.JsonConvert.DeserializeObject<cNoPermissionData>(_Data.ToString());
			
			// Interface receivers are notified first, in connection order, and event subscribers
			// after them.
			for (int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveNoPermission(_NoPermissionData);
			}
			
			// Never null, because the event starts with an empty delegate.
			OnNoPermission(_NoPermissionData);
			
			return _NoPermissionData;
		}
		
		/// <summary>
		/// Connect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesine ekler
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Connect (INoPermissionReceiver _Receiver)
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
		public void Disconnect (INoPermissionReceiver _Receiver)
		{
			// Removes only the first occurrence of the receiver.
			ReceiverList.Remove (_Receiver);
		}
	}
	
	/// <summary>
	/// No Permission Bilgisinin Oldugu Class
	/// </summary>
	public class cNoPermissionData
	{
		/// <summary>
		/// Izin Var Mi
		/// </summary>
		public bool Permission;
	}
}
