using nCommandGraph.nCommands.nApiVersion;
using nCommandGraph.nCommands.nGhostDriver_CreateUser;
using nCommandGraph.nCommands.nGhostDriver_GetFriendScores;
using nCommandGraph.nCommands.nGhostDriver_SetScore;
using nCommandGraph.nCommands.nNoPermission;
using nCommandGraph.nCommands.nUsableCommands;
using nCommandGraph.nCommands.UsableCommands;
using nEntities;
using nWebGraph;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace nCommandGraph.nCommands
{
	/// <summary>
	/// Command Initialize Class'idir, Gerekli Verileri
	/// Server'dan ceker ve oyunu isletebilecek hale getirir
	/// </summary>
	public class cCommandInitializer :
		IApiVersionReceiver, // Version interface'i
		INoPermissionReceiver, UsableCommands.IUsableCommandsReceiver
	{
		/// <summary>
		/// Command Initializer Constructor'i
		/// Gerekli Command'lerin Connectionlarini sağlar
		/// Gerekli Actionlari Calıstırır
		/// </summary>
		public cCommandInitializer()
		{
			// API Version Komutu cikinca bu classa connect ediliyor
			CommandGraph.ApiVersionCommand.Connect(this);

			// Receivers are connected before the requests below are sent, so the replies reach
			// this class.
			CommandGraph.UsableCommandsCommand.Connect(this);

			CommandGraph.NoPermissionCommand.Connect(this);

			// Version Actioninin aksiyonu calisitirliyor
			nActionGraph.ActionGraph.GetApiVersion(null, null);

			// If the usable-commands reply is handled before the version reply, Initalized still
			// holds the true set in CommandGraph.Initialize.
			nActionGraph.ActionGraph.GetUsableCommands(null, null);
		}

		/// <summary>
		/// Api Versiyonu aliyor bunu if blogunda kontrol ediyoruz,
		/// ActionGraph'dan gelen versiyon (_Data.ApiVersion), versionumuzla
		/// (WebGraph.Version) ayni olup olmadigini kontrol ediyor
		/// eger ayni degilse kullaniciya uyarı gonderiyor.
		/// </summary>
		/// <param name="_Data"></param>
		public void ReceiveApiVersion (nCommands.nApiVersion.cApiVersionData _Data)
		{
			// Exact string comparison, so "1.2" and "1.2.0" count as different. A reply without
			// ApiVersion throws here.
			if (_Data.ApiVersion.Equals(nWebGraph.WebGraph.Version))
			{
				CommandGraph.Initalized = true;
			}
			else 
			{
				// With this false, InterpretCommand and SendError ignore every later reply.
				CommandGraph.Initalized = false;
				// Debug builds show both versions and the server URL. Other builds show localized
				// text.
				if (GameGraph.DebugMode)
				{
					MessageBox.Show("Lutfen Oyununuzu Guncelleyiniz!", nWebGraph.WebGraph.WebUrl + " Api Versionu : " + _Data.ApiVersion + "\nIstemci Api Versionu : " + nWebGraph.WebGraph.Version + "\n\nLutfen kutuphane versionunu güncelleyin...");
				}
				else
				{
					MessageBox.Show(LanguageManager.GetWordValue("Warning"), LanguageManager.GetWordValue("PleaseUpdateGame"));
				}
			}
		}

		/// <summary>
		/// Gerekli Komutlari Aktif Eden fonksiyon
		/// </summary>
		/// <param name="_Data"></param>
		public void ReceiveUsableCommands(List<cTokenCommand> _Data)
		{
			// Gelen Her Eleman icin
			for (int _Index = 0; _Index < _Data.Count; _Index++)
			{
				// Ilgili Komutu ID'sinden buluyoruz
				cBaseCommand _ICommand = CommandGraph.GetCommandByID (_Data [_Index].ID);
				// IDs the client has no command for are skipped.
				if (_ICommand != null) {
					// Aktiflik durumunu Ayarliyoruz
					_ICommand.Active = _Data[_Index].Active;
				}
			}

			// Gelen Komutlara Gore
			// Baslangic Islerinin Hazirlanmasi +
			// Gerekli Aksiyonlari Calistir
			if (FB.IsLoggedIn) 
			{
				// The ghost-driver user is registered only when the player is signed in to
				// Facebook and the API version matched. The result callback does nothing.
				if (CommandGraph.Initalized) 
				{
					nActionGraph.ActionGraph.GhostDriver_CreateUser (
						delegate(cGhostDriver_UserEntity _GhostDriver_CreateUserEntity) {
					}, null, FacebookManager.Instance.FBUserID, FacebookManager.Instance.FBUserName);
				}
			}
		}

		/// <summary>
		/// No Permission Komutu Gelirse Bu Fonksiyon Calisacak
		/// </summary>
		/// <param name="_Data"></param>
		public void ReceiveNoPermission (cNoPermissionData _Data)
		{
			// The Permission field is not read, so any NoPermission reply shows the update prompt.
			MessageBox.Show(LanguageManager.GetWordValue("Warning"), LanguageManager.GetWordValue("PleaseUpdateGame"));
		}
	}
}
