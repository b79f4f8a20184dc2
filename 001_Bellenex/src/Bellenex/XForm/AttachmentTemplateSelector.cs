/*
 * Picks a data template for each message attachment: a file name ending in a picture extension
 * gets the image template, and any other name, including an empty one, gets the default template.
 */
using System.IO;
using Bellenex.Core.Models;
using Bellenex.XForm.Views.DataTemplates;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bellenex.XForm
{
	public class AttachmentTemplateSelector : Xamarin.Forms.DataTemplateSelector
	{
		public DataTemplate DefaultTemplate { get; }
		public DataTemplate ImageTemplate { get; }
		
		[Preserve]
		public AttachmentTemplateSelector()
		{
			DefaultTemplate = new DataTemplate(typeof(AttachmentsTemplate));
			ImageTemplate = new DataTemplate(typeof(AttachmentsImageTemplate));
		}

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			MessageAttachment attachment = item as MessageAttachment;

			if(attachment == null)
			{
				return null;
			}

			if(string.IsNullOrEmpty(attachment.FileName))
			{
				return DefaultTemplate;
			}

			// Lowercasing makes the match case-insensitive, so "Photo.JPG" gives ".jpg" and the
			// image template, while a name with no extension gives an empty string and falls to
			// the default.
			var ext = Path.GetExtension(attachment.FileName).ToLower();

			switch (ext)
			{
				case ".jpg":
				case ".jpeg":
				case ".gif":
				case ".png":
					return ImageTemplate;
				default:
					return DefaultTemplate;
			}
		}
	}
}
