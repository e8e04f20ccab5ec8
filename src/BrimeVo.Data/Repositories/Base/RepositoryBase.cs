/*
 * Base data access over one sqlite-net connection for the repositories here. Each subclass hands
 * in its InternalDatabase, and all queries start from Table, a fresh query on that connection.
 * Save and SaveMany choose insert or update by whether the Id already exists in the table. A
 * record carrying an id that the table lacks is therefore inserted with that id. DeleteMany runs
 * its deletes inside one transaction.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;

using BrimeVo.Models;
using BrimeVo.Data;
using System.Linq.Expressions;
using System;
using BrimeVo.Data.Translation;
using CommonServiceLocator;

namespace BrimeVo.Data {
	/// <summary>
	/// The new() constraint lets sqlite-net create T when it reads rows, and DatabaseObject
	/// supplies the Id that every lookup and save here relies on.
	/// </summary>
	public class RepositoryBase<T> : IDisposable where T : DatabaseObject, new() {
		protected InternalDatabase context;

		/// <summary>
		/// Resolved from the service locator only on first use, so repositories that never look up
		/// translations never touch the locator.
		/// </summary>
		protected Lazy<LanguageManager> languageManager = new Lazy<LanguageManager>(() => ServiceLocator.Current.GetInstance<LanguageManager>());

		public RepositoryBase (InternalDatabase context) {
			this.context = context;
		}

		protected TableQuery<T> Table {
			// A new TableQuery on each access. Filters compose on it, and SQL runs only when the
			// result is enumerated.
			get { return this.context.Connection.Table<T> (); }
		}

		public virtual int Count => Table.Count ();

		public virtual T GetById (int id) {
			return this.Table.Where (t => t.Id == id).SingleOrDefault ();
		}

		public virtual List<T> GetAll () {
			return this.Table.ToList ();
		}

		public virtual T GetFirst () {
			return this.Table.FirstOrDefault ();
		}

		public virtual int Save (T obj) {
			if (obj == null)
				return 0;

			// Id 0 means not yet stored. A non-zero Id that is absent from the table, such as 42
			// from an import, is still inserted and keeps that Id.
			if (obj.Id == 0 || this.Table.SingleOrDefault (e => e.Id == obj.Id) == null) {
				return this.context.Connection.Insert (obj);
			}
			else {
				return this.context.Connection.Update (obj);
			}
		}

		public virtual int SaveMany (IEnumerable<T> items) {
			if (items.Count () == 0)
				return 0;

			int saveCount = 0;

			List<int> ids = items.Select (i => i.Id).ToList ();
			// Loads all Ids of the table, then keeps those that appear in the batch. Example:
			// batch Ids 0, 5, 7 with the table holding 5 gives an update of 5 and inserts of 0 and
			// 7.
			List<int> existingIds = this.Table.Select (i => i.Id).ToList ().Where (i => ids.Contains (i)).ToList ();
			IEnumerable<T> newItems = items.Where (i => !existingIds.Contains (i.Id));
			IEnumerable<T> itemsToUpdate = items.Where (i => existingIds.Contains (i.Id));

			saveCount += this.context.Connection.InsertAll (newItems);
			saveCount += this.context.Connection.UpdateAll (itemsToUpdate);

			return saveCount;
		}

		public virtual int Delete (T obj) {
			if (obj == null)
				return 0;

			return this.context.Connection.Delete (obj);
		}

		public virtual int DeleteMany (IEnumerable<T> items) {
			if (items.Count () == 0)
				return 0;

			int count = 0;

			// Both the deletes and the running count happen inside one transaction. The count is
			// the sum of the rows each Delete reports.
			this.context.Connection.RunInTransaction (() => {
				foreach (T item in items)
					count += this.context.Connection.Delete (item);
			});

			return count;
		}

		/// <summary>
		/// Nothing to release, but it lets repositories be used in using blocks, as
		/// ZonenstatusRepository and ZonenvorwarnungRepository do.
		/// </summary>
		public void Dispose () {
		}
	}
}
