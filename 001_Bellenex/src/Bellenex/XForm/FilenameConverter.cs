/*
 * Builds the label for a message attachment. Extensions that have their own icon are dropped from
 * the name, and any other extension is kept as a prefix in parentheses. A missing attachment or an
 * empty name gives null.
 */
using System;
using System.Globalization;
using System.IO;
using Bellenex.Core.Models;
using Xamarin.Forms;

namespace Bellenex.XForm
{
	public class FilenameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			MessageAttachment attachment = value as MessageAttachment;

			if (attachment == null)
			{
				return null;
			}

			if (string.IsNullOrEmpty(attachment.FileName))
			{
				return null;
			}

			var extension = Path.GetExtension(attachment.FileName).ToLower();
			var withoutExtension = Path.GetFileNameWithoutExtension(attachment.FileName);

			switch (extension)
			{
				case ".xls":
				case ".xlsx":
				case ".doc":
				case ".docx":
				case ".ppt":
				case ".pptx":
				case ".pdf":
				case ".jpg":
				case ".jpeg":
				case ".gif":
				case ".png":
					return withoutExtension;
				default:
					// For example "notes.TXT" gives ".txt" and shows "(.txt) notes", and a name
					// with no extension shows "() notes"; the base name keeps its original case.
					return string.Format("({0}) {1}", extension, withoutExtension);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
