/*
 * Reads a generated Lua cartridge script back into the authoring model held by the CartridgeData
 * singleton. The constructor stores the script, points CartridgeData.Instance.Cartridge at the
 * given cartridge and copies the author functions and author directives blocks into the singleton.
 * ParseFunctionScripts must be called afterwards to turn each marked function block into a
 * Condition on the cartridge or on the matching object. The other parsers read marker-delimited
 * text in the same way: the callbacks block, callback scripts, the CBLASTUSED counter, MessageBox
 * calls, and a '^' and '|' delimited data section that rebuilds conditions with their evaluates,
 * actions and else/end nodes in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Collections;
using System.Text.RegularExpressions;

using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor
{
    class LuaFunctionParser
    {
        /// <summary>
        /// Both text fields start out holding the same script; the function and data parsers read
        /// functionData, while ParseCallbackScripts reads callbackData.
        /// </summary>
        string functionData;
        string callbackData;
        /// <summary>
        /// Used to resolve object Guids through LookupZObject and to walk ZObjectTable when
        /// matching function headers to objects.
        /// </summary>
        Cartridge cart;
        string cartName;
        
        public LuaFunctionParser(string data, Cartridge cart, string cartName)
        {
            this.functionData = data;
            this.callbackData = data;
            this.cart = cart;
            this.cartName = cartName;
            // Set before any parsing, because SetConditionScriptForFunction adds cartridge-level
            // conditions through CartridgeData.Instance.Cartridge rather than through the cart
            // field.
            CartridgeData.Instance.Cartridge = cart;
            ParseAuthorBlock(data);
            ParseAuthorDirectivesBlock(data);

        }

        private void ParseAuthorBlock(string script)
        {
            // Blanked first so that a script without this block leaves an empty string instead of
            // whatever the singleton held from an earlier parse.
            CartridgeData.Instance.AuthorScripts = "";
            // With Singleline and a greedy .*, the match runs from the first start marker to the
            // last end marker, so there is at most one match.
            MatchCollection mc = regexAuthorFunctionsBlock.Matches(script);
            foreach (Match m in mc)
            {
                string d = m.Value;
                // The literal Replace only removes markers written exactly this way with single
                // spaces, while the regex also accepts other casing and any single whitespace
                // character.
                d = d.Replace("-- #Author Functions Go Here# --", "");
                d = d.Replace("-- #End Author Functions# --", "");
                // Only one leading line end (as LuaOutput writes it) is dropped, but every trailing
                // one is, so "\r\nx\r\n\r\n" becomes "x" on Windows.
                if (d.StartsWith(Environment.NewLine))
                    d = d.Substring(Environment.NewLine.Length);
                // Trailing line ends are stripped one at a time until none remain, so any number
                // of blank lines before the end marker disappear.
                bool done = d.EndsWith(Environment.NewLine);
                while (done)
                {
                    d = d.Substring(0, d.Length - Environment.NewLine.Length);
                    done = d.EndsWith(Environment.NewLine);
                }

                CartridgeData.Instance.AuthorScripts = d;
            }
        }

        /// <summary>
        /// Same cleanup as the author functions block, blanked first in the same way.
        /// </summary>
        private void ParseAuthorDirectivesBlock(string script)
        {
            CartridgeData.Instance.AuthorDirectives = "";
            // The greedy Singleline pattern yields at most one match, spanning the first start
            // marker to the last end marker.
            MatchCollection mc = regexAuthorDirectivesBlock.Matches(script);
            foreach (Match m in mc)
            {
                string d = m.Value;
                d = d.Replace("-- #Author Directives Go Here# --", "");
                d = d.Replace("-- #End Author Directives# --", "");
                if (d.StartsWith(Environment.NewLine))
                    d = d.Substring(Environment.NewLine.Length);
                bool done = d.EndsWith(Environment.NewLine);
                while (done)
                {
                    d = d.Substring(0, d.Length - Environment.NewLine.Length);
                    done = d.EndsWith(Environment.NewLine);
                }

                CartridgeData.Instance.AuthorDirectives = d;
            }
        }

        /// <summary>
        /// Every space is written as \s because IgnorePatternWhitespace would drop literal spaces
        /// from the pattern; the name part allows letters, digits, ':' and parentheses, e.g. "--
        /// #function cartDemo:OnStart()# --".
        /// </summary>
        private static Regex regexFunctionBegin = new Regex(@"--\s\#function\s[a-zA-Z0-9:a-zA-Z0-9()]+\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// This is not a verbatim string, so the pattern ends in real CR and LF characters, which
        /// IgnorePatternWhitespace removes as whitespace; the match therefore does not require a
        /// line end after the marker.
        /// </summary>
        private static Regex regexFunctionEnd = new Regex("--\\s\\#endfunction\\s--\r\n", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Matches callback headers whose names use letters, digits and dots, e.g. "-- #callback
        /// cartDemo.MsgBoxCBFuncs.MsgBoxCB3# --".
        /// </summary>
        private static Regex regexCallbackBegin = new Regex(@"--\s\#callback\s[a-zA-Z.a-zA-Z0-9]+\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        private static Regex regexCallbacksBlock = new Regex(@"--\s\#begincallbacks\#\s--.*--\s\#endcallbacks\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Without Singleline, .* stops at the line end, so a match covers one line from the
        /// MessageBox call to its last non-newline character; the unescaped '.' after "wig" matches
        /// any character.
        /// </summary>
        private static Regex regexMessageBoxBegin = new Regex(@"wig.MessageBox{.*[^\r\n]", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        private static Regex regexCBLastUsed = new Regex(@"--\s\#CBLASTUSED=[0-9]+\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        private static Regex regexAuthorFunctionsBlock = new Regex(@"--\s\#Author\sFunctions\sGo\sHere\#\s--.*--\s\#End\sAuthor\sFunctions\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        private static Regex regexAuthorDirectivesBlock = new Regex(@"--\s\#Author\sDirectives\sGo\sHere\#\s--.*--\s\#End\sAuthor\sDirectives\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        /// <summary>
        /// Matches Lua headers such as "cartDemo.MsgBoxCBFuncs.MsgBoxCB5 = function(action)"; the
        /// offsets of these matches split the callbacks block into separate scripts.
        /// </summary>
        private static Regex regexCallBackFunctionHeaders = new Regex(@"cart[a-zA-Z0-9]+.MsgBoxCBFuncs.MsgBoxCB[0-9]+\s=\sfunction\(action\)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        /// <summary>
        /// Each match overwrites cblastused, so the last marker in the script wins. For "--
        /// #CBLASTUSED=12# --", pos is the '=' and posend the following '#', and a length of posend
        /// - 1 - pos yields "12".
        /// </summary>
        private void ParseCBLastUsed()
        {
            MatchCollection mc = regexCBLastUsed.Matches(functionData);
            foreach (Match m in mc)
            {
                string d = m.Value;
                int pos = d.IndexOf("=");
                int posend = d.IndexOf("#",pos);
                string d2 = d.Substring(pos + 1, posend - 1 - pos);
                CartridgeData.Instance.cblastused = Convert.ToInt32(d2);
            }
        }

        private void ParseMessageBoxScripts()
        {
            string d2 = "";
            int pos3=0;
            MatchCollection mc = regexMessageBoxBegin.Matches(functionData);

            foreach (Match m in mc)
            {
                d2 = m.Value;
                // IndexOf finds the first occurrence of the text rather than using m.Index, so
                // identical MessageBox lines all resolve to the position of the first one.
                pos3 = functionData.IndexOf(m.Value);
                if(!m.Value.EndsWith("}"))
                {
                    // When the line does not close the call, the text is extended to the first '}'
                    // after the match; e.g. with pos3 10, a 20-character match and '}' at 40, d3
                    // spans offsets 30 through 40, brace included.
                    int posend2 = functionData.IndexOf("}",functionData.IndexOf(m.Value));
                    string d3 = functionData.Substring(pos3 + m.Value.Length, posend2 - (pos3 + m.Value.Length) + 1);
                    d2 += d3;
                }
            }
        }
        


        private void ParseCallbacksBlock(string cData)
        {
            MatchCollection mc = regexCallbacksBlock.Matches(cData);
            foreach (Match m in mc)
            {
                string d = m.Value;
                d = d.Replace("-- #begincallbacks# --", "");
                d = d.Replace("-- #endcallbacks# --", "");

                // Only CRLF is trimmed here, whereas the author blocks trim Environment.NewLine.
                if (d.StartsWith("\r\n"))
                    d = d.Substring(2);
                bool done = d.EndsWith("\r\n");
                while (done)
                {
                    d = d.Substring(0, d.Length - 2);
                    done = d.EndsWith("\r\n");
                }

                // first figure out how many "function" there actually are in example...
                // "if(action == "MsgBox") then wig.MessageBox{Text="This is using author pass through to msgbox text"} end"
                // this example has 1 'function' actually in it. 
                int numfuncs = 0;
                int fpos = d.IndexOf("function");
                while (fpos > -1)
                {
                    numfuncs++;
                    fpos = d.IndexOf("function", fpos + 1);
                }
                // have current guess of number of functions, now i have to run the regex alone on the entire callbacks block...
                mc = regexCallBackFunctionHeaders.Matches(d);

                // The list is replaced on every call, so it only ever holds the headers of the
                // block parsed last.
                CartridgeData.Instance.CallBackList = new List<CartridgeData.CallBackData>();
                foreach (Match m2 in mc)
                {
                    CartridgeData.CallBackData newcallback = new CartridgeData.CallBackData();
                    // Index is an offset into the trimmed text d, which is the string the
                    // Substring calls below cut from.
                    newcallback.index = m2.Index;
                    newcallback.header = m2.Value;
                    CartridgeData.Instance.CallBackList.Add(newcallback);
                }
                // micro-parse each detected function....
                int f = 0;
                for (int i = 0; i < CartridgeData.Instance.CallBackList.Count; i++)
                {
                    int beginpos = CartridgeData.Instance.CallBackList[i].index;
                    int endpos = -1;

                    // f advances in step with i, so only the last header's script runs to the end
                    // of d; every other script stops one character before the next header, e.g.
                    // headers at 0 and 50 give d.Substring(0, 49) for the first.
                    if (f == CartridgeData.Instance.CallBackList.Count - 1)
                    {
                        endpos = d.Length;
                    }
                    else
                    {
                        CartridgeData.CallBackData cbd = CartridgeData.Instance.CallBackList[f + 1];
                        endpos = cbd.index - 1;
                    }
                    string tmpscript = d.Substring(beginpos, endpos - beginpos);
                    tmpscript = LuaOutput.StripEndingCRLF(tmpscript);
                    CartridgeData.Instance.CallBackList[i].script = tmpscript;
                    f++;
                }
                // Only the first matched block is processed; with the greedy pattern there is at
                // most one anyway.
                break;
            }
        }

        /// <summary>
        /// The key is read from the header between the '-' marks; the body is everything after
        /// the header.
        /// </summary>
        private void ParseCallbackScripts()
        {
            int pos1 = 0;
            int pos2 = 0;
            string data = "";

            MatchCollection mc = regexCallbackBegin.Matches(callbackData);

            foreach (Match m in mc)
            {
                // IndexOf returns the first occurrence of the header text, so a repeated header
                // resolves to the first copy.
                pos2 = callbackData.IndexOf(m.Value);

                // The body ends at the next "-- #endcallback# --" after the header; if none
                // follows, pos1 is -1 and Substring throws ArgumentOutOfRangeException.
                pos1 = callbackData.IndexOf("-- #endcallback# --", callbackData.IndexOf(m.Value));
                data = callbackData.Substring(pos2, pos1 - pos2);
                if (data.StartsWith("\n"))
                    data = data.Remove(0, 1);

                // For the header "-- #callback cartDemo.MsgBoxCBFuncs.MsgBoxCB3# --", the first
                // non-empty piece is " #callback cartDemo.MsgBoxCBFuncs.MsgBoxCB3# ", which
                // becomes the key once the '#' characters are removed.
                string[] sentences = data.Split(new Char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

                // ok, Ima a get a bit fast-n-dirty with these callbacks...
                // these will be re-parsed as regular function so I dodge a bullet here....
                if (sentences.Length > 0)
                {
                    string key = sentences[0].Replace("#", "");
                    // The value is all the text after the header, up to the end marker.
                    string value = data.Substring(m.Value.Length);

                    // clean up " # --"
                    int pos = value.IndexOf(")");
                    // Everything up to and including the first ')' in the value is dropped.
                    value = value.Substring(pos + 1);

                    // fix key up to get at the callback index...
                    pos = key.IndexOf("callback");
                    // Skipping the eight characters of "callback" leaves "
                    // cartDemo.MsgBoxCBFuncs.MsgBoxCB3 ", spaces included, which is prefixed
                    // unchanged to the rebuilt function line.
                    key = key.Substring(pos + 8);
                    string[] keyitems = key.Split('.');

                    // one item is .MsgBoxCB[0-9]+ (and this is what we need for an index....)
                    pos = keyitems[keyitems.Length - 1].IndexOf("MsgBoxCB");
                    string idx = keyitems[keyitems.Length - 1].Substring(pos + 8);
                    // Convert.ToInt32 accepts the surrounding spaces, so "3 " parses, but a
                    // non-numeric suffix throws FormatException.
                    int i = Convert.ToInt32(idx);

                    if (value.StartsWith("\r\n"))
                        value = value.Substring(2);

                    // now add this new "function" to the collection
                    if (CartridgeData.Instance.CallbackScripts == null)
                        CartridgeData.Instance.CallbackScripts = key + " = function(action)\r\n" + value + "\r\n";
                    else
                        CartridgeData.Instance.CallbackScripts = CartridgeData.Instance.CallbackScripts + key + " = function(action)\r\n" + value + "\r\n";
                }
            }
        }

        /// <summary>
        /// The body starts right after the header (via m.Index) and ends at the next "--
        /// #endfunction --"; a missing end marker gives -1 and makes Substring throw. Each body
        /// goes through LuaFunctions.GetEncodedString before it becomes a condition.
        /// </summary>
        public void ParseFunctionScripts()
        {
            int pos1 = 0;
            int pos2 = 0;
            string data = "";

            MatchCollection mc = regexFunctionBegin.Matches(functionData);
            
            foreach (Match m in mc)
            {
                pos2 = m.Index;
                pos2 += m.Value.Length;

                pos1 = functionData.IndexOf("-- #endfunction --", pos2);
                data = LuaFunctions.GetEncodedString(functionData.Substring(pos2, pos1 - pos2));
                if (data.StartsWith("\n"))
                    data = data.Remove(0, 1);

                SetConditionScriptForFunction(data);
            }
        }

        private void SetConditionScriptForFunction(string functionblock)
        {
            // get the function name from the function header
            string d = "";
            // The header line ends at the first "\r" after the line end the block starts with.
            int pos = functionblock.IndexOf("\r", functionblock.StartsWith("\r\n") ? 2 : 0);
            if (pos > 0)
                d = functionblock.Substring(0, pos);
            else
                d = functionblock;

            // Dropping the keyword turns "function cartDemo:OnStart()" into "cartDemo:OnStart()".
            d = d.Replace("function ", "");

            if (d.StartsWith("\r\n"))
                d = d.Substring(2);

            // The owner is left of ':' and the method right of it; a header line without ':'
            // leaves no sentences[1] and throws IndexOutOfRangeException below.
            string[] sentences = d.Split(':');
            // Owners starting with "cart" are cartridge-level, so the condition goes straight onto
            // the cartridge and keeps any parentheses in its name, e.g. "OnStart()".
            if (sentences[0].StartsWith("cart"))
            {
                Condition cond = new Condition();
                if (functionblock.StartsWith("\r\n"))
                    cond.LuaScript = functionblock.Substring(2);
                else
                    cond.LuaScript = functionblock;
                string[] f = sentences[1].Split('\n');
                cond.Name = f[0];

                CartridgeData.Instance.Cartridge.Conditions.Add(cond);

                return;
            }

            // ZObjectTable maps Guid strings to object names; an object matches when the
            // lowercased owner equals the type prefix plus the lowercased LuaOutput.GetLuaName of
            // the name. If no entry matches, the block is dropped without error.
            IDictionaryEnumerator e = cart.ZObjectTable.GetEnumerator();
            while (e.MoveNext() != false)
            {
                string key = e.Key.ToString();
                string value = e.Value.ToString();

                string oType = GetWigObjectTypeFromLua(sentences[0]);
                string oType3 = GetObjectTypeFromLua(sentences[0]);
                if (sentences[0].ToLower() == oType + LuaOutput.GetLuaName(value).ToLower())
                {
                    ZObject o = (ZObject)cart.LookupZObject(new Guid(key));
                    // The runtime type check keeps objects of different types that share a Lua
                    // name apart; an unknown prefix yields "" here, which no type name equals, so
                    // such owners never match.
                    if (o.GetType().Name.ToLower() == oType3)
                    {
                        Condition cond = new Condition();
                        if (functionblock.StartsWith("\r\n"))
                            cond.LuaScript = functionblock.Substring(2);
                        else
                            cond.LuaScript = functionblock;
                        string[] f = sentences[1].Split('\n');
                        // Only the "(target)" and "(input)" argument lists are stripped from
                        // object-level names; other parentheses stay.
                        if (f[0].IndexOf("(target)") > -1)
                            f[0] = f[0].Replace("(target)", "");
                        if (f[0].IndexOf("(input)") > -1)
                            f[0] = f[0].Replace("(input)", "");

                        cond.Name = f[0];

                        o.Conditions.Add(cond);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Maps an owner name's prefix to the Lua type prefix used when comparing against object
        /// names; an unrecognised prefix yields "".
        /// </summary>
        private string GetWigObjectTypeFromLua(string p)
        {
            if (p.StartsWith("cart")) return "zcartridge";
            if (p.StartsWith("zcartridge")) return "zcartridge";
            if (p.StartsWith("zone")) return "zone";
            if (p.StartsWith("zitem")) return "zitem";
            if (p.StartsWith("zcharacter")) return "zcharacter";
            if (p.StartsWith("ztask")) return "ztask";
            if (p.StartsWith("zinput")) return "zinput";
            if (p.StartsWith("ztimer")) return "ztimer";
            if (p.StartsWith("zvariable")) return "zvariable";

            return "";
        }

        /// <summary>
        /// Maps the same prefixes to lowercased class names for comparison with GetType().Name;
        /// zinput, ztimer and zvariable keep their z, unlike item, character and task.
        /// </summary>
        public static string GetObjectTypeFromLua(string p)
        {
            if (p.StartsWith("cart")) return "cartridge";
            if (p.StartsWith("zcartridge")) return "cartridge";
            if (p.StartsWith("zone")) return "zone";
            if (p.StartsWith("zitem")) return "item";
            if (p.StartsWith("zcharacter")) return "character";
            if (p.StartsWith("ztask")) return "task";
            if (p.StartsWith("zinput")) return "zinput";
            if (p.StartsWith("ztimer")) return "ztimer";
            if (p.StartsWith("zvariable")) return "zvariable";
            return "";
        }

        private void ParseFunctions()
        {
            int i = functionData.IndexOf("#BEGINDATA#");
            int e = functionData.IndexOf("#ENDDATA#");

            if (i == -1)
                return;

            // 11 is the length of "#BEGINDATA#", so the section starts just past the marker; if
            // "#ENDDATA#" is missing, e is -1 and Substring throws.
            string data = functionData.Substring(i + 11, e - (i + 11));

            Condition c = null;
            bool bElse = false;

            // Records are separated by '^' and fields by '|'; a record that starts with CRLF is
            // skipped whole.
            string[] sentences = data.Split(new Char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in sentences)
            {
                if (s.StartsWith("\r\n"))
                    continue;

                string sNew = s;

                string[] items = sNew.Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                string sType = "";
                // The record type is the first field, or the part of it before '=', so both "else"
                // and "condition=~Name~" resolve.
                if (items[0].IndexOf("=") == -1)
                    sType = items[0];
                else
                    sType = items[0].Substring(0, items[0].IndexOf("="));

                // Every record after a condition attaches to that most recent condition; an
                // evaluate, action, else or end record before any condition meets a null c and
                // throws NullReferenceException.
                switch (sType.ToLower())
                {
                    case "condition":
                        c = ParseConditionData(items);
                        break;

                    case "evaluate":
                        // An evaluate record clears the else state and an else record sets it, so
                        // actions are parented to the else branch only until the next evaluate.
                        bElse = false;
                        ParseEvaluateData(items, c);
                        // The evaluate just created by the "id" field is the last in EvaluateList,
                        // so it is the one added to the node sequence.
                        c.Nodes.Add(c.EvaluateList[((ArrayList)c.EvaluateList).Count - 1]);
                        break;

                    case "action":
                        ParseActionData(items, c, bElse);
                        break;

                    case "else":
                        bElse = true;
                        ParseElseEndData(items, c);
                        break;

                    case "end":
                        ParseElseEndData(items, c);
                        break;
                }
            }
        }

        private void ParseElseEndData(string[] elements, Condition c)
        {
            ZNode node = new ZNode();
            foreach (string element in elements)
            {
                // A bare "else" or "end" field creates the node and appends it to c.Nodes at once;
                // every other field's data is read as an integer node index for that node, so it
                // must come after the marker.
                if (element == "else" || element == "end")
                {
                    node = new ZNode();
                    node.NodeObject = element;
                    c.Nodes.Add(node);
                }
                else
                {
                    string key = GetKey(element);
                    string data = GetData(element);
                    node.NodeIndex = Convert.ToInt32(data);
                }
            }
        }

        /// <summary>
        /// All evaluates go into a single EvaluateExList that replaces the previous contents; the
        /// first gets an empty Join and each later one "and". ParseActionData reads the Id of this
        /// first list entry.
        /// </summary>
        private void BuildEvaluateEx(Condition c)
        {
            string join = "";
            int count = 0;

            EvaluateExList evalex = new EvaluateExList();
            c.evaluateExList.Clear();

            foreach (Evaluate eval in (ArrayList)c.EvaluateList)
            {
                if (count > 0)
                    join = "and";
                EvaluateEx evaluateex = new EvaluateEx();
                evaluateex.evaluate = eval;
                evaluateex.Join = join;
                evaluateex.ParentId = eval.Id;
                evaluateex.EvaluateSentenceData = BuildEvaluateSentenceWithData(evaluateex.evaluate);
                evalex.arrEvaluateEx.Add(evaluateex);
                count++;
            }
            c.evaluateExList.Add(evalex);
        }

        /// <summary>
        /// The sentence is just the evaluate's keyword.
        /// </summary>
        private string BuildEvaluateSentenceWithData(Evaluate evaluate)
        {

            string sentence = "";

            sentence = evaluate.Keyword;

            return sentence;
        }

        /// <summary>
        /// Field order matters: the "id" field creates the Evaluate and copies the keyword, so
        /// "evaluate" must come before it and the other fields after it, or they land on a
        /// discarded object; "customid" is ignored unless "custom" came first as "true".
        /// </summary>
        private void ParseEvaluateData(string[] elements, Condition c)
        {
            Evaluate e = new Evaluate();
            string keyword = "";
            foreach (string element in elements)
            {
                string key = GetKey(element);
                string data = GetData(element);
                switch (key)
                {
                    case "evaluate":
                        keyword = data;
                        break;

                    case "id":
                        e = new Evaluate(new Guid(data));
                        e.Keyword = keyword;
                        c.EvaluateList.Add(e);
                        break;

                    case "custom":
                        if (data == "true")
                            e.Custom = true;
                        else
                            e.Custom = false;
                        break;

                    case "customid":
                        if (e.Custom == true)
                            e.CustomId = new Guid(data);
                        break;

                    case "op":
                        // Enum.Parse is case-sensitive here and throws ArgumentException for a
                        // name not in Operators.
                        e.Op = (Operators)Enum.Parse(typeof(Operators), data);
                        break;

                    case "parm":
                        // A parameter that parses as a Guid is stored as a Guid, and otherwise as
                        // the raw string, with the FormatException swallowed.
                        try
                        {
                            e.Parameter = new Guid(data);
                        }
                        catch
                        {
                            e.Parameter = data;
                        }
                        break;

                    case "source":
                        e.Source = data;
                        break;

                    case "sourcetype":
                        e.SourceType = data;
                        break;

                    case "join":
                        e.ParentJoinOperand = data;
                        break;

                    case "nodeindex":
                        e.NodeIndex = Convert.ToInt32(data);
                        break;
                }
            }
        }

        private void ParseActionData(string[] elements, Condition c, bool bElse)
        {
            ActionItem a = new ActionItem();
            foreach (string element in elements)
            {
                string key = GetKey(element);
                string data = GetData(element);
                switch (key)
                {
                    // The "id" field starts a new action and appends it to both lists, so later
                    // fields fill it in and earlier ones are lost; the parent is the else branch,
                    // else the first evaluate list, else none.
                    case "id":
                        a = new ActionItem();
                        if (bElse == true)
                        {
                            a.ParentType = "else";
                        }
                        else if (c.evaluateExList.Count > 0)
                        {
                            a.ParentType = "evaluate";
                            a.ParentId = c.evaluateExList[0].Id;
                        }
                        c.ActionList.Add(a);
                        c.Nodes.Add(a);
                        break;

                    case "eventname":
                        a.EventName = data;
                        break;

                    case "menutext":
                        a.MenuText = data;
                        break;

                    case "parm":
                        a.Parameter = data;
                        break;

                    case "source":
                        {
                            // An invalid Guid string throws here, while a valid Guid with no
                            // object behind it leaves Source unset.
                            Guid guid = new Guid(data);
                            // load object
                            ZObject obj = (ZObject)cart.LookupZObject(guid);
                            if (obj == null)
                                break;
                            a.Source = obj;
                        }
                        break;

                    case "target":
                        // A Guid that resolves becomes the target object, one that does not gives
                        // ""; text that is not a Guid is kept as the target string.
                        try
                        {
                            Guid guid = new Guid(data);
                            ZObject obj = (ZObject)cart.LookupZObject(guid);
                            if (obj != null)
                                a.Target = obj;
                            else
                                a.Target = "";
                        }
                        catch
                        {
                            a.Target = data;
                        }
                        break;

                    case "nodeindex":
                        a.NodeIndex = Convert.ToInt32(data);
                        break;
                }
            }
        }

        private Condition ParseConditionData(string[] elements)
        {
            Condition c = new Condition();
            string name = "";
            bool custom = false;
            foreach (string element in elements)
            {
                string key = GetKey(element);
                string data = GetData(element);
                switch (key)
                {
                    case "condition":
                        name = data;
                        break;

                    case "id":
                        // The "id" field replaces the placeholder condition and takes the name
                        // read earlier, so "condition" must come before "id".
                        c = new Condition(new Guid(data));
                        c.Name = name;
                        break;

                    case "target":
                        {
                            // The condition is registered on its target as soon as this field is
                            // read, so "target" must come after "id"; a Guid with no object behind
                            // it makes target null and the Add throws NullReferenceException.
                            ZObject target = (ZObject)cart.LookupZObject(new Guid(data));
                            c.Target = target;
                            target.Conditions.Add(c);
                        }
                        break;

                    case "custom":
                        if (data == "true")
                            custom = true;
                        else
                            custom = false;
                        break;

                    case "customid":
                        if (custom == true)
                        {
                            c.Custom = true;
                            c.CustomId = new Guid(data);
                        }
                        break;
                }
            }
            return c;
        }

        private string GetKey(string data)
        {
            // The key is the text before the first '='; a field with no '=' makes Substring throw,
            // e.g. "nodeindex=~4~" gives "nodeindex".
            int i = data.IndexOf("=");
            return data.Substring(0, i);
        }

        private string GetData(string data)
        {
            // The data is the text between the first two '~' characters, so "nodeindex=~4~" gives
            // "4" and a value that itself contains '~' is cut short.
            int i = data.IndexOf("~");
            int e = data.IndexOf("~", i + 1);
            return data.Substring(i + 1, e - i - 1);
        }
    }

}
