/// <summary>
/// Parses one script block line by line into the player commands it answers to, plain printed text,
/// and a tree of If blocks, then renders that text for a given game state. parse routes each line
/// by the first keyword it contains, using a stack of open If blocks so nested conditions attach to
/// their parent and finished top-level blocks join m_kIfs. check matches input against the
/// collected commands exactly, and content joins the plain text with each If block's output,
/// cutting the result at the first end marker.
/// </summary>
internal class IfSaid {
    private bool DEBUG = false;

    private string m_kContent = string.Empty;
    private System.Collections.Generic.LinkedList<string> m_kCommands = new System.Collections.Generic.LinkedList<string>();
    private System.Collections.Generic.LinkedList<If> m_kIfs = new System.Collections.Generic.LinkedList<If>();
    private System.Collections.Generic.Stack<If> m_kOpenIfs = new System.Collections.Generic.Stack<If>();

    ~IfSaid() {
    }

    public bool check(string kInput) {
        return m_kCommands.Contains(kInput);
    }

    public string content(IfConditionParameter kParameter) {
        string kResult = m_kContent;
        if (kResult.Length > 0) {
            kResult += "\r\n";
        }
        for (System.Collections.Generic.LinkedListNode<If> kNode = m_kIfs.First; kNode != null; kNode = kNode.Next) {
            kResult += kNode.Value.content(kParameter);
        }
        // The marker comes from an If branch flagged by a goto line, so only text produced before
        // the first such branch survives.
        if (kResult.Contains("END CONTENT HERE")) {
            kResult = StringHelper.subString(kResult, string.Empty, "END CONTENT HERE");
        }
        return kResult;
    }

    public void parse(string kInput) {
        string[] akLines = System.Text.RegularExpressions.Regex.Split(kInput, "\r\n");
        for (uint unLine = 0u; unLine < akLines.Length; unLine += 1u) {
            string kLine = akLines[unLine];
            // Keyword order matters: a line containing 'said' never opens an If, and a line such
            // as '} else if' is handled as a closing brace, not a new block.
            if (kLine.Contains("said")) {
                parseSaid(kLine);
            } else if (kLine.Contains("print")) {
                if (m_kOpenIfs.Count > 0) {
                    m_kOpenIfs.Peek().addContent(parsePrint(kLine));
                } else if (m_kContent.Length == 0) {
                    m_kContent = parsePrint(kLine);
                } else {
                    m_kContent = m_kContent + "\r\n" + parsePrint(kLine);
                }
            } else if (kLine.Contains("}")) {
                // A brace directly followed by an else line leaves the If open so the else lines
                // fill its else branch; the brace closing that else branch then pops it.
                if (unLine + 1u < akLines.Length) {
                    string kNextLine = akLines[unLine + 1u];
                    if (kNextLine.Contains("else")) {
                        continue;
                    }
                }
                // Pop throws InvalidOperationException if a brace arrives while no If is open; the
                // else and goto branches rely on Peek the same way.
                If kIf = m_kOpenIfs.Pop();
                if (m_kOpenIfs.Count > 0) {
                    m_kOpenIfs.Peek().addIf(kIf);
                } else {
                    m_kIfs.AddLast(kIf);
                }
            } else if (kLine.Contains("if")) {
                m_kOpenIfs.Push(new If());
                m_kOpenIfs.Peek().addCondition(kLine);
            } else if (kLine.Contains("else")) {
                m_kOpenIfs.Peek().beginElse();
            } else if (kLine.Contains("goto")) {
                m_kOpenIfs.Peek().endsContentDirectly();
            }

            if (DEBUG == true) {
                if (kLine.Contains("isset")) {
                    string kKey = StringHelper.subString(kLine, "(", ")");
                    Debugger.Log("Isset key: " + kKey);
                } else if (kLine.Contains("distance(")) {
                    string[] akParts = kLine.Split(new char[] { ',' });
                    string kKey = StringHelper.subString(akParts[2], " ", ")");
                    string kTarget = akParts[1].Substring(1);
                    Debugger.Log("Distance to: " + kTarget + ", key: " + kKey);
                } else if (kLine.Contains("current.view(")) {
                    string kKey = StringHelper.subString(kLine, ", ", ")");
                    string kObject = StringHelper.subString(kLine, "(", ",");
                    Debugger.Log("View of: " + kObject + ", key: " + kKey);
                }
            }
        }
    }

    private void parseSaid(string kString) {
        // Alternatives joined by '||' are split apart; e.g. 'said("look", "tree") ||
        // said("examine", "tree")' stores 'look tree' and 'examine tree'.
        string kInput = kString.Replace("||", "Or");
        string[] akParts = System.Text.RegularExpressions.Regex.Split(kInput, "Or");
        for (uint unPart = 0u; unPart < akParts.Length; unPart += 1u) {
            string kCommand = StringHelper.subString(akParts[unPart], "said(\"", "\")");
            // Parts without a said(...) call yield an empty command and are skipped.
            if (kCommand == string.Empty) {
                continue;
            }
            kCommand = kCommand.Replace("\", \"", " ");
            m_kCommands.AddLast(kCommand);
        }
    }

    private string parsePrint(string kString) {
        string kText = StringHelper.subString(kString, "print(\"", "\");");
        return kText;
    }
}
