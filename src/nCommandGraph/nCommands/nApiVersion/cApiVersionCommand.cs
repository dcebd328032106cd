using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace nCommandGraph.nCommands.nApiVersion
{
	/// <summary>
	/// Bu Class'in Implement Etmesi Gereken Interface
	/// </summary>
	public interface IApiVersionReceiver
	{
		/// <summary>
		/// Implemented by cCommandInitializer, which compares the version and sets
		/// CommandGraph.Initalized.
		/// </summary>
		void ReceiveApiVersion(cApiVersionData _Data);
	}

	/// <summary>
	/// Version Handler'in Imzasi
	/// </summary>
	public delegate void OnApiVersionHandler(cApiVersionData _Data);

	/// <summary>
	/// Api Version Class'i
	/// </summary>
	public class cApiVersionCommand : cBaseCommand
	{
		/// <summary>
		/// Bildirim gonderilecek alıcıların listesi.
		/// </summary>
		private List<IApiVersionReceiver> ReceiverList;

		/// <summary>
		/// Constructor
		/// </summary>
		public cApiVersionCommand() 
			: base(nCommandIDs.CommandIDs.ApiVersion)
		{
			// The base constructor has already added this command to CommandGraph.CommandList.
			ReceiverList = new List<IApiVersionReceiver>();
		}

		/// <summary>
		/// Bir Version Cevabi Alindiginda Calisacak Handler
		/// </summary>
		public event OnApiVersionHandler OnApiVersion = delegate(cApiVersionData _Data) { };
	
		/// <summary>
		/// Interpret Fonksiyonu
		/// Gelen Datayi Buradaki Class'a Cevirir
		/// </summary>
		/// <param name="_Data"></param>
		/// <returns></returns>
		public override object Interpret(object _Data)
		{
			// Data is a parsed JSON value whose ToString gives JSON text. For example,
			// {"ApiVersion":"1.0"} yields ApiVersion "1.0".
			cApiVersionData _ApiVersionData = JsonConvert.DeserializeObject<cApiVersionData>(_Data.ToString());

			// Interface receivers are notified first, in connection order, and event subscribers
			// after them.
			for (int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveApiVersion(_ApiVersionData);
			}

			// Never null, because the event starts with an empty delegate.
			OnApiVersion(_ApiVersionData);

			return _ApiVersionData;
		}

		/// <summary>
		/// Connect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesine ekler
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Connect (IApiVersionReceiver _Receiver)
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
		public void Disconnect (IApiVersionReceiver _Receiver)
		{
			// Removes only the first occurrence of the receiver.
			ReceiverList.Remove (_Receiver);
		}
	}

	/// <summary>
	/// Api Versiyonu Bilgisinin Oldugu Class
	/// </summary>
	public class cApiVersionData
	{
		// Api Version
		public string ApiVersion;
	}
}
