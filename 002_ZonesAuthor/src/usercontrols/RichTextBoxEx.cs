using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor.usercontrols.RichTextBoxLinks
{
	/// <summary>
	/// A RichTextBox whose links read "text#hyperlink" in Text. Mono's RichTextBox has no link
	/// formatting, so the box keeps its links itself, draws them blue and underlined, and a click
	/// on one raises LinkClicked with the whole "text#hyperlink".
	/// </summary>
	public class RichTextBoxEx : RichTextBox
	{
		private List<string> links = new List<string>();

		public void InsertLink(string text, string hyperlink, int position)
		{
			string link = text + "#" + hyperlink;
			if (position < 0 || position > TextLength)
				position = TextLength;
			Select(position, 0);
			SelectedText = link;
			Select(position, link.Length);
			SelectionColor = Color.Blue;
			SelectionFont = new Font(Font, FontStyle.Underline);
			Select(position + link.Length, 0);
			SelectionColor = ForeColor;
			SelectionFont = Font;
			links.Add(link);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Left)
				return;
			int index = GetCharIndexFromPosition(e.Location);
			foreach (string link in links)
			{
				for (int start = Text.IndexOf(link); start != -1; start = Text.IndexOf(link, start + 1))
				{
					if (index >= start && index < start + link.Length)
					{
						OnLinkClicked(new LinkClickedEventArgs(link));
						return;
					}
				}
			}
		}
	}
}
