using nCommandGraph.nCommandIDs;
using UnityEngine;

namespace nCommandGraph.nCommands
{
	/// <summary>
	/// Error Handler'in Imzasi
	/// </summary>
	public delegate void OnErrorHandler();

	/// <summary>
	/// Classlarin Ingerit Etmesi Gereken Base Command Class'i
	/// </summary>
	public abstract class cBaseCommand
	{
		/// <summary>
		/// Gonderilen cevap bu class tarafindan alinip bu class
		/// tarafindan interpret edilecek, ve geriye commandle ilgili bir obje dondurecek
		/// </summary>
		/// <param name="_Data">Gonderilen JSON string datasi</param>
		/// <returns>Ilgili Data Class'i</returns>
		public abstract object Interpret(object _Data);

		// Komutun ID'si
		public cCommandID CommandID;

		// Bu Komutun Aktif olup olmadigi
		private bool m_Active;

		// Constructor
		public cBaseCommand(cCommandID _CommandID)
		{
			// Registration happens before the derived constructor body runs, so at that moment the
			// subclass's ReceiverList is still null.
			CommandID = _CommandID;

			// Default olarak Kullanilamaz Olarak ayarla
			m_Active = false;

			// Command Listesine Ekle
			CommandGraph.CommandList.Add(this);
		}

		/// <summary>
		/// Error Handler'i
		/// </summary>
		public event OnErrorHandler ErrorHandler = null;

		/// <summary>
		/// Error Gondermek Icin
		/// </summary>
		public void Error()
		{
			// An error with no subscribers is dropped.
			if (ErrorHandler != null)
				ErrorHandler();
		}

		/// <summary>
		/// Komutu Devre Ici Aktif Yada Pasif Yapar
		/// </summary>
		public bool Active
		{
			// Starts false and is set from the usable-commands reply. The dispatch in CommandGraph
			// does not consult this flag.
			get
			{
				return m_Active;
			}
			set
			{
				m_Active = value;
			}
		}
	}
}
