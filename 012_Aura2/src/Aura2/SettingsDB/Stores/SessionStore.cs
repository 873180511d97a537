/*
 * Keeps one session settings record loaded from the database adapter, creates it through the
 * factory when the adapter holds none, and writes the record back through the adapter on every
 * property change it raises.
 */
using System.ComponentModel;
using System.Linq;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Stores
{
	public class SessionStore : ISessionStore
	{
		private SessionSettings _session;

		private readonly IDataBaseAdapter<SessionSettings> dataBaseAdapter;

		private readonly SessionSettingsFactory _sessionSettingsFactory;

		public SessionSettings Session
		{
			get
			{
				return _session;
			}
			private set
			{
				_session = value;
			}
		}

		public SessionStore(IDataBaseAdapter<SessionSettings> adapter, SessionSettingsFactory sessionSettingsFactory)
		{
			dataBaseAdapter = adapter;
			_sessionSettingsFactory = sessionSettingsFactory;
			// Only the first record the adapter returns is used as the session.
			Session = dataBaseAdapter.GetAll().FirstOrDefault();
			if (Session == null)
			{
				SessionSettings item = sessionSettingsFactory.CreateSettings(false);
				dataBaseAdapter.AddToDb(item);
				// Session is re-read from the adapter after the add, rather than taken from item.
				Session = dataBaseAdapter.GetAll().FirstOrDefault();
			}
			Session.PropertyChanged += OnPropertyChanged;
		}

		public void Update()
		{
			dataBaseAdapter.Update(Session);
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Update();
		}
	}
}
