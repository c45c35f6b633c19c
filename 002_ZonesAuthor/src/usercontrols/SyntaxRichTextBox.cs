using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZonesAuthor.usercontrols
{
    /// <summary>
    /// What SyntaxRichTextBox colours: the keywords, the line comment marker, and whether quoted
    /// strings and integers get their own colour.
    /// </summary>
    public class SyntaxSettings
    {
        public List<string> Keywords = new List<string>();
        public string Comment = "";
        public Color KeywordColor = Color.Blue;
        public Color CommentColor = Color.Green;
        public Color StringColor = Color.Gray;
        public Color IntegerColor = Color.Red;
        public bool EnableStrings = true;
        public bool EnableIntegers = true;
    }

    /// <summary>
    /// A script box that colours its text by Settings. CompileKeywords must run after the keywords
    /// are set; ProcessAllLines colours the whole text, later rules over earlier ones: keywords,
    /// integers, strings, then comments to the end of their line.
    /// </summary>
    public class SyntaxRichTextBox : RichTextBox
    {
        private SyntaxSettings m_settings = new SyntaxSettings();
        private Regex keywordsRegex;

        public SyntaxSettings Settings
        {
            get { return m_settings; }
        }

        public void CompileKeywords()
        {
            string[] words = new string[m_settings.Keywords.Count];
            for (int i = 0; i < words.Length; i++)
                words[i] = Regex.Escape(m_settings.Keywords[i]);
            keywordsRegex = new Regex(@"\b(" + String.Join("|", words) + @")\b");
        }

        public void ProcessAllLines()
        {
            int selStart = SelectionStart;
            int selLength = SelectionLength;
            SelectAll();
            SelectionColor = ForeColor;
            if (keywordsRegex != null && m_settings.Keywords.Count > 0)
                ColourMatches(keywordsRegex, m_settings.KeywordColor);
            if (m_settings.EnableIntegers)
                ColourMatches(new Regex(@"\b\d+\b"), m_settings.IntegerColor);
            if (m_settings.EnableStrings)
                ColourMatches(new Regex("\"[^\"\\n]*\"?"), m_settings.StringColor);
            if (m_settings.Comment.Length > 0)
                ColourMatches(new Regex(Regex.Escape(m_settings.Comment) + ".*$", RegexOptions.Multiline), m_settings.CommentColor);
            Select(selStart, selLength);
        }

        private void ColourMatches(Regex regex, Color color)
        {
            foreach (Match m in regex.Matches(Text))
            {
                Select(m.Index, m.Length);
                SelectionColor = color;
            }
        }
    }
}
