using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using nCommandGraph.nCommands.UsableCommands;

namespace nCommandGraph.nCommands.UsableCommands
{
	/// <summary>
	/// Implemented by cCommandInitializer, which sets the Active flags from this list.
	/// </summary>
	public interface IUsableCommandsReceiver
	{
		void ReceiveUsableCommands(List<nUsableCommands.cTokenCommand> _Data);
	}
}

namespace nCommandGraph.nCommands.nUsableCommands
{
	public class cUsableCommandsCommand : cBaseCommand
	{
		/// <summary>
		/// Bildirim gonderilecek alıcıların listesi.
		/// </summary>
		private List<IUsableCommandsReceiver> ReceiverList;
	
		/// <summary>
		/// Constructor
		/// </summary>
		public cUsableCommandsCommand()
			: base(nCommandIDs.CommandIDs.UsableCommands)
		{
			// The base constructor has already added this command to CommandGraph.CommandList.
			ReceiverList = new List<IUsableCommandsReceiver>();
		}

		/// <summary>
		/// Starts with an empty delegate, so the call in Interpret needs no null check.
		/// </summary>
		public event UsableCommandsHandler UsableCommands =  delegate(List<cTokenCommand> _Data) {};
		
		/// <summary>
		/// Interpret Fonksiyonu
		/// Gelen Datayi Buradaki Class'a Cevirir
		/// </summary>
		/// <param name="_Data"></param>
		/// <returns></returns>
		public override object Interpret(object _Data)
		{
			// The reply has the shape
			// {"TokenDetails":[{"Name":"...","Active":true,"ID":11,"CommandText":"..."}]}.
			cUsableCommandsData _UsableCommandsData = JsonConvert.DeserializeObject<cUsableCommandsData>(_Data.ToString());

			List<cTokenCommand> _TokenList = new List<cTokenCommand>();

			// An empty array gives an empty list. A reply without TokenDetails throws here.
			for (int _Index = 0; _Index < _UsableCommandsData.TokenDetails.Length; _Index++)
			{
				cTokenCommand _NewToken = JsonConvert.DeserializeObject<cTokenCommand>(_UsableCommandsData.TokenDetails[_Index].ToString());
				_TokenList.Add(_NewToken);
			}

			for (int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveUsableCommands(_TokenList);
			}

			// Event subscribers run after all interface receivers.
			this.UsableCommands(_TokenList);
			
			// Unlike the other commands, returns the parsed list itself rather than the wrapper.
			return _TokenList;
		}
		
		/// <summary>
		/// Connect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesine ekler
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Connect (IUsableCommandsReceiver _Receiver)
		{
			ReceiverList.Add (_Receiver);
		}
		
		/// <summary>
		/// Disconnect fonksiyonu,
		/// Interface'in implement edildigi classi
		/// Alicilar listesinden cikartir
		/// </summary>
		/// <param name="_Receiver"></param>
		public void Disconnect (IUsableCommandsReceiver _Receiver)
		{
			ReceiverList.Remove (_Receiver);
		}
	}
}
