/*
 * Menu entry with a display title, an icon source string and a target Type.
 */
using System;

namespace Bellenex.Contracts.Models
{
	public interface IMenuPageItem
	{
		string Title { get; set; }

		string IconSource { get; set; }

		Type TargetType { get; set; }
	}
}
