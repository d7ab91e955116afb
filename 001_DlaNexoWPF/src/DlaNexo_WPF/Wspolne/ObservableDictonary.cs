/*
 * A Dictionary that raises collection and property change events, so WPF bindings can follow added
 * and removed entries. Add, Remove and Clear raise Count and Values property notifications plus an
 * indexed collection notification. The index is the key's position when the Keys collection is
 * walked.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DlaNexo_WPF.Wspolne
{
	/// <summary>
	/// Add, Remove and Clear hide the base members, so calls made through a Dictionary or
	/// IDictionary reference raise no events.
	/// </summary>
	public class ObservableDictonary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged,
		INotifyPropertyChanged
	{
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <exception cref="System.ArgumentException">An element with the same key already exists in the <see cref="T:System.Collections.Generic.Dictionary`2"></see>.</exception>
		public new void Add(TKey key, TValue value)
		{
			base.Add(key, value);
			TValue item;
			if (!TryGetValue(key, out item)) return;
			// Finding the index walks the keys one by one, so each Add costs time proportional to
			// Count.
			var index = IndexOf(Keys, key);
			OnPropertyChanged("Count");
			OnPropertyChanged("Values");
			OnCollectionChanged(NotifyCollectionChangedAction.Add, value, index);
		}

		public void Remove(TKey key)
		{
			TValue item;
			// A missing key returns quietly and raises no events.
			if (!TryGetValue(key, out item)) return;
			// The index is read before the key is removed, because the key cannot be found after
			// removal.
			var index = IndexOf(Keys, key);
			// The entry is removed before the notifications, so handlers read the new Count.
			base.Remove(key);
			OnPropertyChanged("Count");
			OnPropertyChanged("Values");
			OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
		}

		public new void Clear()
		{
			// The keys are copied first because Remove changes the dictionary during the loop.
			// Each entry raises its own Remove events, and no Reset event is raised.
			foreach (var key in Keys.ToList())
			{
				Remove(key);
			}
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null) PropertyChanged(this, e);
		}

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (CollectionChanged != null) CollectionChanged(this, e);
		}

		private void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		private void OnCollectionChanged(NotifyCollectionChangedAction action, object item)
		{
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item));
		}

		private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
		{
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
		}

		/// <summary>
		/// Compares with object.Equals and returns the zero-based position in enumeration order.
		/// </summary>
		private int IndexOf(KeyCollection keys, TKey key)
		{
			var i = 0;
			foreach (var item in keys)
			{
				if (Equals(item, key)) return i;
				i++;
			}
			// Not reached from Add or Remove, where the key is present.
			return -1;
		}
	}
}
