/*
 * Scrolls a fixed list of credit headings and names up a big menu frame and returns to the main
 * menu when a key is pressed. Each draw call moves a stored offset up by half a unit and lays out
 * every entry below that offset with fixed gaps. Only entries inside a vertical band are drawn,
 * and a fade texture is drawn over the frame last. title and name share one label style, so each
 * call sets both font size and colour before it draws.
 */
using UnityEngine;

public class CreditsMenu : SubMenu
{
    /// <summary>
    /// Y of the first heading. draw lowers it by 0.5 per call and resets it to 500 once it is below
    /// -3300, so one full pass takes (500 + 3300) / 0.5 = 7600 draw calls.
    /// </summary>
    private float m_fPositionY = 500f;
    public CreditsMenu() : base(SubMenu.Frame.Big)
    {
    }
    /// <summary>
    /// Layout gaps: a heading's first name sits 30 below it, names in a section are 30 apart, and
    /// the next heading starts 100 below the last name.
    /// </summary>
    private static float OffsetAfterHeader = 30f;
    private static float OffsetAfterName = 30f;
    private static float OffsetBetweenCredit = 100f;
    public override void fixedUpdate()
    {
        base.fixedUpdate();
        // Any key leaves the credits at once, whatever the scroll position.
        if (Input.anyKeyDown)
        {
            m_kMenu.switchMenu(new MainMenu(), false);
        }
    }
    public override void draw()
    {
        base.draw();
        // Scroll speed depends on how often draw is called, not on elapsed time.
        this.m_fPositionY -= 0.5f;
        // The 47 name lines in 19 sections put the last name 30 * 47 + 100 * 18 = 3210 below the
        // first heading. It leaves the band once the offset reaches -3180, so the list is gone
        // before this reset at -3300 starts it again at the bottom.
        if (this.m_fPositionY < -3300f)
        {
            this.m_fPositionY = 500f;
        }
        // A local copy advances per entry, so the stored offset changes only once per call.
        float fPositionY = m_fPositionY;
        this.title("Executive Producer", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Peter Lindqvist", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Lead Programmer", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Noah Feldt", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Programming", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Oscar Wendt", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Lead Graphics", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Lukas Brandl", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Graphics", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Oscar Wendt", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Felix Ahrend", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Jonah Kerber", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Peter Lindqvist", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Nora Pelz", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Animations", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Lukas Brandl", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Ida Sommer", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Sound & Music", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Music Production and Arrangements", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Eli Rosten", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Violin", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Mira Talberg", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Sound Production", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Eli Rosten", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Sound Designers", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Eli Rosten", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Aaron Veld", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Ari Lavon", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Voice-Recordings", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Henrik Mayr", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Jan Korda", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Voice actors of the English version", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Walter Finch", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Dale Whitby", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("R. Morgan", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Colin Barta", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Tessa Wilde", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Owen Price", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Erik Holm", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Sam Delgado", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Glen Parrish", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Hugh Barlow", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Kees Dorland", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Texts", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Noah Feldt", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Peter Lindqvist", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Lea Hofer", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Scripting & Logic", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Noah Feldt", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Peter Lindqvist", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Original game", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Ross Calder", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Ian Calder", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Box art", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Viktor Haas", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Testers", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Moritz Lenz", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Felix Ahrend", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Clara Stein", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Anja Roth", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Fabian Kurz", fPositionY);
        fPositionY += OffsetAfterName;
        this.name("Yael Dorn", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Thank you", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Greta Vogt", fPositionY);
        fPositionY += OffsetBetweenCredit;
        this.title("Thank you very much", fPositionY);
        fPositionY += OffsetAfterHeader;
        this.name("Clara Stein", fPositionY);
        // Drawn after the labels, so the texture covers them across the whole frame rect.
        GUI.DrawTexture(m_kFrameRect, m_kMenu.m_kCreditsFadeBackground);
    }
    private void title(string kTitle, float fPositionY)
    {
        // Entries outside the band return before the shared style is touched.
        if (!isVisible(fPositionY))
        {
            return;
        }
        // Size scales with the vertical aspect factor and the cast truncates it. A factor of 1.25
        // gives 37 for headings (30 * 1.25 = 37.5) and 25 for names.
        m_kLabelStyle.fontSize = (int)(30f * m_kAspectFactor.y);
        // Headings are yellow and name sets white again, so each label's colour depends only on
        // which of the two methods draws it.
        m_kLabelStyle.normal.textColor = new Color(1f, 0.847f, 0f);
        drawLabel(kTitle, fPositionY);
    }
    private void name(string kName, float fPositionY)
    {
        if (!isVisible(fPositionY))
        {
            return;
        }
        m_kLabelStyle.fontSize = (int)(20f * m_kAspectFactor.y);
        m_kLabelStyle.normal.textColor = Color.white;
        drawLabel(kName, fPositionY);
    }
    private bool isVisible(float fPositionY)
    {
        // Both bounds are exclusive. An entry at exactly 500, such as the first heading before its
        // first move, is hidden, and so is one at 30.
        return fPositionY > 30f && fPositionY < 500f;
    }
}
