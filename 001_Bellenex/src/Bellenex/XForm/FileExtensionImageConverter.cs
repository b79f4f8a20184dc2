/*
 * Maps a message attachment to an icon embedded in the assembly by its file extension.
 * Spreadsheet, document, presentation, PDF and picture extensions each have their own icon. A
 * missing name or any other extension gets the generic file icon, and a value that is not an
 * attachment gets no image.
 */
using System;
using System.Globalization;
using System.IO;
using Bellenex.Core.Models;
using Xamarin.Forms;

namespace Bellenex.XForm
{
	public class FileExtensionImageConverter : IValueConverter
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
				return ImageSource.FromResource("Bellenex.XForm.Resources.File.png");
			}

			// Lowercasing lets "Report.PDF" match ".pdf", and a name with no extension yields an
			// empty string that takes the default branch.
			var extension = Path.GetExtension(attachment.FileName).ToLower();

			switch (extension)
			{
				case ".xls":
				case ".xlsx":
					return ImageSource.FromResource("Bellenex.XForm.Resources.Excel.png");
				case ".doc":
				case ".docx":
					return ImageSource.FromResource("Bellenex.XForm.Resources.Word.png");
				case ".ppt":
				case ".pptx":
					return ImageSource.FromResource("Bellenex.XForm.Resources.Powerpoint.png");
				case ".pdf":
					return ImageSource.FromResource("Bellenex.XForm.Resources.Pdf.png");
				case ".jpg":
				case ".jpeg":
				case ".gif":
				case ".png":
					return ImageSource.FromResource("Bellenex.XForm.Resources.Picture.png");
				default:
					return ImageSource.FromResource("Bellenex.XForm.Resources.File.png");
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
