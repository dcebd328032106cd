using UnityEngine;
using nCommandGraph.nCommands;
using nCommandGraph.nCommands.nNoPermission;
using nCommandGraph.nCommands.nApiVersion;
using nCommandGraph.nCommands.nUsableCommands;
using System.Collections.Generic;
using System;
using nCommandGraph.nCommands.nGhostDriver_CreateUser;
using nCommandGraph.nCommands.nGhostDriver_SetScore;
using nCommandGraph.nCommands.nGhostDriver_GetFriendScores;
using Newtonsoft.Json;
using nCommandGraph.nCommands.nGetServerTime;

namespace nCommandGraph
{
	/// <summary>
	/// Bu class Commandlerin tanimlandigi ve
	/// Gelen Commandlerin Run edildigi class'tir
	/// </summary>
	public class CommandGraph
	{
		/// <summary>
		/// Created last in Initialize, once every command exists, because its constructor connects
		/// to those commands and sends the first requests.
		/// </summary>
		private static cCommandInitializer CommandInitializer;

		/// <summary>
		/// Filled by the cBaseCommand constructor, where each command adds itself. The list must
		/// therefore exist before any command is constructed.
		/// </summary>
		public static List<cBaseCommand> CommandList;

		public static cNoPermissionCommand NoPermissionCommand;
		public static cApiVersionCommand ApiVersionCommand;
		public static cUsableCommandsCommand UsableCommandsCommand;
		public static cGetServerTimeCommand GetServerTimeCommand;

		///////////////////////////////////////
		/// Ghost Driver
		public static cGhostDriver_CreateUserCommand GhostDriver_CreateUserCommand;
		public static cGhostDriver_SetScoreCommand GhostDriver_SetScoreCommand;
		public static cGhostDriver_GetFriendScoresCommand GhostDriver_GetFriendScoresCommand;
		///////////////////////////////////////

		/// <summary>
		/// Initialize etmeden inte calismaz
		/// </summary>
		public static bool Initalized = false;

		/// <summary>
		/// Initialize eder Componentleri
		/// </summary>
		public static void Initialize()
		{
			// Set before the version reply arrives. ReceiveApiVersion resets it to false when the
			// server's API version differs.
			Initalized = true;

			// Must exist before InitializeCommands runs. CommandIDs.Initialize must also have run
			// already, because each command copies its ID from there.
			CommandList = new List<cBaseCommand>();

			InitializeCommands();

			// Constructed after the commands because it connects to them and immediately requests
			// the API version and the usable commands.
			CommandInitializer = new cCommandInitializer();
		}

		/// <summary>
		/// Commandleri initialize eden fonksiyon
		/// bu fonksiyonun icinde bir cok komutun
		/// initialize'si saglanacak
		/// </summary>
		private static void InitializeCommands()
		{
			// Izin Komutu
			NoPermissionCommand = new cNoPermissionCommand();

			// Versiyon Komutu
			ApiVersionCommand = new cApiVersionCommand();

			// Kullanilabilir Istek Komutu
			UsableCommandsCommand = new cUsableCommandsCommand();

			// Get Server Time Command
			GetServerTimeCommand = new cGetServerTimeCommand();

			////////////////////////////////////////////
			/// Ghost Driver
			////////////////////////////////////////////

			// Ghost Driver Yeni Kullanici Olustur Komutu
			GhostDriver_CreateUserCommand = new cGhostDriver_CreateUserCommand();

			// Ghost Driver Skor Setle Komutu
			GhostDriver_SetScoreCommand = new cGhostDriver_SetScoreCommand();

			// Ghost Driver Arkadas Skorlari Komutu
			GhostDriver_GetFriendScoresCommand = new cGhostDriver_GetFriendScoresCommand();
			
			////////////////////////////////////////////
			////////////////////////////////////////////
		}

		/// <summary>
		/// Gonderilen Actionun Commandini Interpret eder
		/// </summary>
		/// <param name="_Action"></param>
		/// <param name="_JSON"></param>
		public static object InterpretCommand(nActionGraph.cAction _Action, string _JSON)
		{
			// Nothing is parsed before initialization or after a version mismatch, and the result
			// is null.
			if (Initalized)
			{
				object _Return = null;

				// The expected shape is
				// {"Commands":[{"ActionID":{"Name":"ApiVersion","ID":10},"Data":{...},"IsError":false}]}.
				cCommandList _CommandList = JsonConvert.DeserializeObject<cCommandList>(_JSON);

				// Every command in the reply is dispatched to its listeners, not only the one the
				// action asked for.
				for (int _Index = 0; _Index < _CommandList.Commands.Length; _Index++)
				{
					cCommand _Command = _CommandList.Commands[_Index];
					
					// Hata Olmassa
						// Cevabi gonder
					if (!_Command.IsError)
					{
						for (int iRunIndex = 0; iRunIndex < CommandList.Count; iRunIndex++)
						{
							// Matching is by numeric ID only, and the first registered command
							// wins. A command whose ID has no registered command is skipped.
							if (_Command.ActionID.ID == CommandList[iRunIndex].CommandID.ID)
							{
								object _CommandResult = CommandList[iRunIndex].Interpret(_Command.Data);

								_Action.Disconnect();
								if (_Action != null)
								{
									// Only the result for the action's own command is returned.
									// Results of other commands in the same reply still reach
									// their listeners.
									if (_Command.ActionID.ID == _Action.Command.CID)
									{
										_Return = _CommandResult;
									}
								}

								break;
							}
						}
					}
						// Hata olmus
						// Hatayi alip hatanin mesajini goster
					else
					{
						// An error's Data must hold an object with an ErrorMessage field.
						cErrorMessage _Error = JsonConvert.DeserializeObject<cErrorMessage>(_Command.Data.ToString());
						MessageBox.Show("Hata!", _Error.ErrorMessage);
					}

				}

				// The result is null when no successful command in the reply matches the action.
				return _Return;
			}

			return null;
		}

		/// <summary>
		/// Gonderilen Action'un Commandini Hatasini Yollar
		/// </summary>
		/// <param name="_Action"></param>
		public static void SendError(nActionGraph.cAction _Action)
		{
			if (Initalized)
			{
				for (int _iIndex = 0; _iIndex < CommandList.Count; _iIndex++)
				{
					// Only the first command with a matching ID receives the error.
					if (_Action.Command.CID == CommandList[_iIndex].CommandID.ID)
					{
						CommandList[_iIndex].Error();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Gonderilen Commandin ID'sine Gore Command Dondurur
		/// </summary>
		/// <param name="_ID"></param>
		/// <returns></returns>
		public static cBaseCommand GetCommandByID(long _ID)
		{
			for (int _Index = 0; _Index < CommandList.Count; _Index++)
			{
				// Linear search that returns null for an ID with no registered command.
				if (CommandList[_Index].CommandID.ID == _ID) 
					return CommandList[_Index];
			}

			return null;
		}
	}

	/// <summary>
	/// Actiondan donen command degeri
	/// </summary>
	public class cCommand
	{
		// Mesajin komut ID'si
		public nCommandIDs.cCommandID ActionID;
		// Kendimiz belirleyecegimiz kulanicinin dagitacagi objeler
		public System.Object Data;
		// Eger Hata Varsa
		public bool IsError; // Eger IsError False ise Data icindeki degeri kendi Class'i ile deserialize edecek

		// Constructor
		public cCommand()
		{

		}
	}

	/// <summary>
	/// Action'dan donen Command Listesi
	/// </summary>
	public class cCommandList
	{
		// Mesaj Listesi
		public cCommand[] Commands;

		// Constructor
		public cCommandList()
		{
			
		}
	}

}
