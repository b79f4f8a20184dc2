/*
 * A menu entry with its title, its icon source and the page type it targets.
 */
using System;
using Bellenex.Contracts.Models;

namespace Bellenex.Core.Models
{
    public class MenuPageItem : IMenuPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
    }
}
