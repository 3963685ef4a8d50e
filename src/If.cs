/// <summary>
/// Represents one parsed conditional block with an if branch and an else branch. A parser calls
/// addCondition, then fills the if branch through addContent, addIf and endsContentDirectly until
/// beginElse switches those same calls to the else branch. content evaluates the condition against
/// an IfConditionParameter and renders the chosen branch: its nested blocks first, recursively,
/// then its own text, then an end marker if that branch was flagged.
/// </summary>
internal class If {
    private bool DEBUG = true;

    /// <summary>
    /// Set by beginElse and never cleared, so every later add goes to the else branch.
    /// </summary>
    private bool m_bElse;
    private bool m_bEndsContentDirectly;
    private bool m_bElseEndsContentDirectly;
    private string m_kCondition = string.Empty;
    private System.Collections.Generic.LinkedList<If> m_kIfs = new System.Collections.Generic.LinkedList<If>();
    private System.Collections.Generic.LinkedList<If> m_kElseIfs = new System.Collections.Generic.LinkedList<If>();
    private string m_kContent = string.Empty;
    private string m_kElseContent = string.Empty;

    ~If() {
    }

    public string content(IfConditionParameter kParameter) {
        string kResult = string.Empty;
        if (check(kParameter)) {
            for (System.Collections.Generic.LinkedListNode<If> kNode = m_kIfs.First; kNode != null; kNode = kNode.Next) {
                // Nested blocks always come out before the branch's own lines, whatever their
                // order in the source.
                kResult += kNode.Value.content(kParameter);
            }
            kResult += m_kContent;
            if (m_bEndsContentDirectly) {
                kResult += "END CONTENT HERE";
            }
        } else {
            for (System.Collections.Generic.LinkedListNode<If> kNode = m_kElseIfs.First; kNode != null; kNode = kNode.Next) {
                kResult += kNode.Value.content(kParameter);
            }
            kResult += m_kElseContent;
            if (m_bElseEndsContentDirectly) {
                kResult += "END CONTENT HERE";
            }
        }
        return kResult;
    }

    public void addCondition(string kCondition) {
        // The Substring below assumes the extracted text still begins with 'if'; e.g. 'if
        // (isset(x))' loses 3 characters and becomes '(isset(x))'.
        m_kCondition = StringHelper.subString(kCondition, "if", " {", true);
        int nStart = 2;
        if (m_kCondition.StartsWith("if ")) {
            nStart = 3;
        }
        m_kCondition = m_kCondition.Substring(nStart);
        if(DEBUG &&  !kCondition.Contains("Ego")) {
            Debugger.Log(kCondition);
        }
    }

    public void addIf(If kIf) {
        if (!m_bElse) {
            m_kIfs.AddLast(kIf);
            return;
        }
        m_kElseIfs.AddLast(kIf);
    }

    public void addContent(string kContent) {
        if (!m_bElse) {
            m_kContent = m_kContent + kContent + "\r\n";
            return;
        }
        m_kElseContent = m_kElseContent + kContent + "\r\n";
    }

    public void beginElse() {
        m_bElse = true;
    }

    public void endsContentDirectly() {
        if (!m_bElse) {
            m_bEndsContentDirectly = true;
            return;
        }
        m_bElseEndsContentDirectly = true;
    }

    private bool check(IfConditionParameter kParameter) {
        bool bResult = true;
        // The first keyword found picks the checker, so a condition mentioning both 'posn' and
        // 'has' is tested only as a position; anything else is read as numeric comparisons.
        if (m_kCondition.Contains("posn")) {
            bResult = checkPosition(kParameter);
        } else if (m_kCondition.Contains("isset")) {
            bResult = checkIsset(kParameter);
        } else if (m_kCondition.Contains("has")) {
            bResult = checkInventory(kParameter);
        } else {
            bResult = checkNumbers(kParameter);
        }
        return bResult;
    }

    private bool checkPosition(IfConditionParameter kParameter) {
        string[] akParts = m_kCondition.Split(new char[]{','});
        // Parts 1 to 4 hold min X, min Y, max X and max Y; e.g. 'posn(ego,10,20,100,80)' is true
        // only for 10 < x < 100 and 20 < y < 80, bounds excluded.
        uint unMinX = System.Convert.ToUInt32(akParts[1]);
        uint unMaxX = System.Convert.ToUInt32(akParts[3]);
        uint unMinY = System.Convert.ToUInt32(akParts[2]);
        string kMaxY = StringHelper.subString(akParts[4], string.Empty, ")");
        uint unMaxY = System.Convert.ToUInt32(kMaxY);
        return kParameter.egoPositionX() > unMinX && kParameter.egoPositionX() < unMaxX && kParameter.egoPositionY() > unMinY && kParameter.egoPositionY() < unMaxY;
    }

    private bool checkIsset(IfConditionParameter kParameter) {
        string key = StringHelper.subString(m_kCondition, "isset(", ")");
        return kParameter.isset(key);
    }

    private bool checkNumbers(IfConditionParameter kParameter) {
        // Collapsing spaces lets the split yield groups of four tokens: key, operator, value,
        // connective. There is no precedence: each comparison is folded into the running result by
        // the connective before it, any connective but '&&' meaning OR, so 'a < 3 || b > 5 && c =
        // 1' computes ((a<3) || (b>5)) && (c=1).
        string kCondition = System.Text.RegularExpressions.Regex.Replace(m_kCondition, "[ ]{2,}", " ");
        string[] akTokens = kCondition.Split(new char[]{' '});
        bool bResult = true;
        bool bAnd = true;
        for (int i = 0; i < akTokens.Length; i += 4) {
            if (bAnd) {
                bResult &= checkCondition(kParameter, akTokens[i], akTokens[i + 1], akTokens[i + 2]);
            } else {
                bResult |= checkCondition(kParameter, akTokens[i], akTokens[i + 1], akTokens[i + 2]);
            }
            if (i + 3 < akTokens.Length) {
                if (akTokens[i + 3].Contains("&&")) {
                    bAnd = true;
                } else {
                    bAnd = false;
                }
            }
        }
        return bResult;
    }

    private bool checkCondition(IfConditionParameter kParameter, string kParameterKey, string kOperator, string kValue) {
        string key = StringHelper.subString(kParameterKey, "(");
        string kNumber = StringHelper.subString(kValue, string.Empty, ")");
        int nValue = System.Convert.ToInt32(kNumber);
        int nParameterValue = kParameter.value(key);
        // Two-character operators are tested first because '>=' and '<=' contain '>' and '<', and
        // '!=' contains '='; '==' falls to equality and an unknown operator yields false.
        if (kOperator.Contains(">=")) {
            return nParameterValue >= nValue;
        }
        if (kOperator.Contains("<=")) {
            return nParameterValue <= nValue;
        }
        if (kOperator.Contains("!=")) {
            return nParameterValue != nValue;
        }
        if (kOperator.Contains("=")) {
            return nParameterValue == nValue;
        }
        if (kOperator.Contains(">")) {
            return nParameterValue > nValue;
        }
        return kOperator.Contains("<") && nParameterValue < nValue;
    }

    private bool checkInventory(IfConditionParameter kParameter) {
        string kItem = StringHelper.subString(m_kCondition, "has(\"", "\")");
        return kParameter.has(kItem);
    }
}
