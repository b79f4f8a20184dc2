/*
 * An Entry with a bindable RemoveBorder flag for the platform renderer and a static UnfocusAll
 * that reaches every live instance. The registry only holds weak references, so it never keeps a
 * page's entries alive.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	public class ExtEntry : Entry
	{
		private static readonly List<WeakReference<ExtEntry>> Instances = new List<WeakReference<ExtEntry>>();

		public static readonly BindableProperty RemoveBorderProperty =
			BindableProperty.Create(nameof(RemoveBorder), typeof(bool), typeof(ExtEntry), false);

		public ExtEntry()
		{
			lock (Instances)
			{
				// Dead references are pruned on every construction, so the list only grows with
				// entries that are still alive.
				Instances.RemoveAll(instance => !instance.TryGetTarget(out _));
				Instances.Add(new WeakReference<ExtEntry>(this));
			}
		}

		/// <summary>
		/// Read by the platform renderer.
		/// </summary>
		public bool RemoveBorder
		{
			get { return (bool)GetValue(RemoveBorderProperty); }
			set { SetValue(RemoveBorderProperty, value); }
		}

		/// <summary>
		/// Unfocuses every entry alive, which hides the keyboard.
		/// </summary>
		public static void UnfocusAll()
		{
			lock (Instances)
			{
				foreach (var instance in Instances)
				{
					if (instance.TryGetTarget(out var entry))
					{
						entry.Unfocus();
					}
				}
			}
		}
	}
}
