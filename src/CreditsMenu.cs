using UnityEngine;

/// <summary>
/// Credits that scroll upward, restart on a loop and close to the main menu on any key.
/// </summary>
public class CreditsMenu : SubMenu
{
    private float m_fPositionY = 500f;
    public CreditsMenu() : base(SubMenu.Frame.Big)
    {
    }
    private static float OffsetAfterHeader = 30f;
    private static float OffsetAfterName = 30f;
    private static float OffsetBetweenCredit = 100f;
    public override void fixedUpdate()
    {
        base.fixedUpdate();
        if (Input.anyKeyDown)
        {
            m_kMenu.switchMenu(new MainMenu(), false);
        }
    }
    public override void draw()
    {
        base.draw();
        // Moves 0.5 pixels per draw call, so the speed depends on frame rate. Passing -3300 wraps
        // back to 500, the bottom edge.
        this.m_fPositionY -= 0.5f;
        if (this.m_fPositionY < -3300f)
        {
            this.m_fPositionY = 500f;
        }
        // Each entry goes below the one before it: +30 after a header or a name, +100 between
        // groups.
        float num = m_fPositionY;
        this.title("Executive Producer", num);
        num += OffsetAfterHeader;
        this.name("Peter Lindqvist", num);
        num += OffsetBetweenCredit;
        this.title("Lead Programmer", num);
        num += OffsetAfterHeader;
        this.name("Noah Feldt", num);
        num += OffsetBetweenCredit;
        this.title("Programming", num);
        num += OffsetAfterHeader;
        this.name("Oscar Wendt", num);
        num += OffsetBetweenCredit;
        this.title("Lead Graphics", num);
        num += OffsetAfterHeader;
        this.name("Lukas Brandl", num);
        num += OffsetBetweenCredit;
        this.title("Graphics", num);
        num += OffsetAfterHeader;
        this.name("Oscar Wendt", num);
        num += OffsetAfterName;
        this.name("Felix Ahrend", num);
        num += OffsetAfterName;
        this.name("Jonah Kerber", num);
        num += OffsetAfterName;
        this.name("Peter Lindqvist", num);
        num += OffsetAfterName;
        this.name("Nora Pelz", num);
        num += OffsetBetweenCredit;
        this.title("Animations", num);
        num += OffsetAfterHeader;
        this.name("Lukas Brandl", num);
        num += OffsetAfterName;
        this.name("Ida Sommer", num);
        num += OffsetBetweenCredit;
        this.title("Sound & Music", num);
        num += OffsetAfterHeader;
        this.name("Music Production and Arrangements", num);
        num += OffsetAfterName;
        this.name("Eli Rosten", num);
        num += OffsetBetweenCredit;
        this.title("Violin", num);
        num += OffsetAfterHeader;
        this.name("Mira Talberg", num);
        num += OffsetBetweenCredit;
        this.title("Sound Production", num);
        num += OffsetAfterHeader;
        this.name("Eli Rosten", num);
        num += OffsetBetweenCredit;
        this.title("Sound Designers", num);
        num += OffsetAfterHeader;
        this.name("Eli Rosten", num);
        num += OffsetAfterName;
        this.name("Aaron Veld", num);
        num += OffsetAfterName;
        this.name("Ari Lavon", num);
        num += OffsetBetweenCredit;
        this.title("Voice-Recordings", num);
        num += OffsetAfterHeader;
        this.name("Henrik Mayr", num);
        num += OffsetAfterName;
        this.name("Jan Korda", num);
        num += OffsetBetweenCredit;
        this.title("Voice actors of the English version", num);
        num += OffsetAfterHeader;
        this.name("Walter Finch", num);
        num += OffsetAfterName;
        this.name("Dale Whitby", num);
        num += OffsetAfterName;
        this.name("R. Morgan", num);
        num += OffsetAfterName;
        this.name("Colin Barta", num);
        num += OffsetAfterName;
        this.name("Tessa Wilde", num);
        num += OffsetAfterName;
        this.name("Owen Price", num);
        num += OffsetAfterName;
        this.name("Erik Holm", num);
        num += OffsetAfterName;
        this.name("Sam Delgado", num);
        num += OffsetAfterName;
        this.name("Glen Parrish", num);
        num += OffsetAfterName;
        this.name("Hugh Barlow", num);
        num += OffsetAfterName;
        this.name("Kees Dorland", num);
        num += OffsetBetweenCredit;
        this.title("Texts", num);
        num += OffsetAfterHeader;
        this.name("Noah Feldt", num);
        num += OffsetAfterName;
        this.name("Peter Lindqvist", num);
        num += OffsetAfterName;
        this.name("Lea Hofer", num);
        num += OffsetBetweenCredit;
        this.title("Scripting & Logic", num);
        num += OffsetAfterHeader;
        this.name("Noah Feldt", num);
        num += OffsetAfterName;
        this.name("Peter Lindqvist", num);
        num += OffsetBetweenCredit;
        this.title("Original game", num);
        num += OffsetAfterHeader;
        this.name("Ross Calder", num);
        num += OffsetAfterName;
        this.name("Ian Calder", num);
        num += OffsetBetweenCredit;
        this.title("Box art", num);
        num += OffsetAfterHeader;
        this.name("Viktor Haas", num);
        num += OffsetBetweenCredit;
        this.title("Testers", num);
        num += OffsetAfterHeader;
        this.name("Moritz Lenz", num);
        num += OffsetAfterName;
        this.name("Felix Ahrend", num);
        num += OffsetAfterName;
        this.name("Clara Stein", num);
        num += OffsetAfterName;
        this.name("Anja Roth", num);
        num += OffsetAfterName;
        this.name("Fabian Kurz", num);
        num += OffsetAfterName;
        this.name("Yael Dorn", num);
        num += OffsetBetweenCredit;
        this.title("Thank you", num);
        num += OffsetAfterHeader;
        this.name("Greta Vogt", num);
        num += OffsetBetweenCredit;
        this.title("Thank you very much", num);
        num += OffsetAfterHeader;
        this.name("Clara Stein", num);
        // The fade texture is drawn over the text, inside the frame.
        GUI.DrawTexture(m_kFrameRect, m_kMenu.m_kCreditsFadeBackground);
    }
    private void title(string kTitle, float fPositionY)
    {
        if (!isVisible(fPositionY))
        {
            return;
        }
        // Headers use 30 scaled by aspect and a gold colour; names use 20 and white.
        m_kLabelStyle.fontSize = (int)(30f * m_kAspectFactor.y);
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
        // Only rows with y between 30 and 500 are drawn.
        return fPositionY > 30f && fPositionY < 500f;
    }
}
