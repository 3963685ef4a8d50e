/*
 * Supplies the game's menu labels, messages, item texts and dialogue choice lists in English or
 * German, choosing the language on each call from GameData.English. Menu and option strings are
 * flat static methods on the class. Nested structs group the rest by game area: items, stock
 * replies, numbered scenes and the inventory heading. Item names and descriptions come from four
 * private parallel arrays looked up by one shared index. Dialogue choices are returned as arrays
 * whose positions the caller relies on, and narration lines as one-row two-dimensional tables. The
 * only state is those four arrays, plus the language flag read on every call, so no call order is
 * required.
 */
using UnityEngine;

/// <summary>
/// Static-only holder of localized text; nothing here stores which language was last used, so
/// flipping GameData.English takes effect on the very next call.
/// </summary>
public class Text
{
	/// <summary>
	/// Holds 50 entries, indices 0 to 49, and is parallel to the German names and to both
	/// description arrays: position n in each of the four arrays refers to the same item. Indices
	/// 33 and 47 are both "String", so only the index or the description tells those two items
	/// apart.
	/// </summary>
	static string[] m_asEnglishItemNames = { "House Key", "Money", "Carriage Ticket", "Flowers", "Picture", "Bank Statement", "Coin", "Letter", "Envelope", "Postmark", "Nails", "Pick", "Shovel", "Manure", "Beam", "Rope", "Bucket", "Chain", "Mosquito Net", "Lantern", "Citrus Fruit", "Beans", "Peas", "Flour", "Vegetables", "Pipe", "Cape Horn Ticket", "Panama Ticket", "Bible", "Clip", "Stick", "Ham", "Scrap", "String", "Five matches", "Four matches", "Three matches", "Two matches", "One match", "Aerogram", "Branding iron key", "Fish", "Gold disk", "Gold pan", "Steel key", "Magnet", "Note", "String", "Gold", "Message" };
	/// <summary>
	/// Must keep the same length and order as the English name array, because Items.Names passes
	/// one index to whichever array the language flag picks; a missing or extra entry would shift
	/// every later item or throw for the last ones.
	/// </summary>
	static string[] m_asGermanItemNames = { "Hausschlüssel", "Geld", "Kutschen Fahrkarte", "Blumen", "Foto", "Kontoauszug", "Münze", "Brief", "Briefumschlag", "Briefmarke", "Nägel", "Spitzhacke", "Schaufel", "Dünger", "Holzbalken", "Seil", "Eimer", "Kette", "Mosquito Netz", "Laterne", "Zitrus Frucht", "Bohnen", "Erbsen", "Mehl", "Gemüse", "Rohr", "Kap Horn Ticket", "Panama Ticket", "Bibel", "Büroklammer", "Stab", "Schinken", "Spähne", "Faden", "Fünf Streichhölzer", "Vier Streichhölzer", "Drei Streichhölzer", "Zwei Streichhölzer", "Ein Streichholz", "Kurzmitteilung", "Brandeisen Schlüssel", "Fisch", "Goldscheibe", "Goldpfanne", "Schlüssel aus Stahl", "Magnet", "Nachricht", "Faden", "Gold", "Nachricht" };

	/// <summary>
	/// Same 50-entry order as the names. Entries 34 to 38 differ only in the match count they
	/// state, running from five at index 34 down to one at 38, so the entry for n matches sits at
	/// index 39 - n (for example, n = 2 gives index 37).
	/// </summary>
	static string[] m_asEnglishItemDescriptions = { "This is the key to my residence, 10 Front Street.", "I have a fistful of cold cash!", "This ticket provides transportation from Brooklyn to Buffalo by stage coach, then continuing service to Independence, Missouri, via lake and river steamer.", "It is a lovely bouquet of flowers.  There must be something nice to do with them!", "This photo brings back many family memories!", "It is my handwritten, quarterly statement from the Brooklyn Bank. On the date of this statement, the balance of my account, account number 2371, was $200.", "It's a mint condition, uncirculated, 1848 solid gold coin!", "This is a letter from your long lost brother, Jake. There are some interesting holes in it that look like they have been cut intentionally.", "The envelope is tattered from traveling across the continent. There is no return address, but there is a postmark and a stamp.", "This gold flake is proof: Jake has discovered GOLD!", "Nails!", "With the help of this pick, you just might be able to retire in a year or two. Maybe sooner, if you get really lucky!", "This might be the shovel that helps you strike it rich!", "You are carrying around with you a sack of 100% pure bull manure!  What are you going to do with that?!", "You are carrying around some fine lumber!", "A long, lengthy and sturdy piece of rope.", "This is a rust-proof, stainless steel bucket. You don't see many like this!", "With chain as strong as this, there aren't many jobs that are too big for it!", "If you were to visit a place with many, many mosquitos, this netting would keep those pesty insects from biting you.", "If in a dark place, this lantern could very easily become your best friend!", "Oranges can do amazing things to keep a body healthy!", "These beans are an excellent source of protein and other things.", "Peas really aren't popular with a lot of people, but they are supposed to be good for you!", "This flour would make some delicious cinnamon rolls.  Just like your mother made them.", "Vegetables are a definite necessity for a balanced diet.", "Long pipes, short pipes.  You have all kinds of pipe!!", "You have in your possession a ticket entitling you to a trip to California via Cape Horn.", "You possess a ticket entitling you to a trip to California via the Panama isthmus.", "It has a worn, black leather cover.  The pages are edged with gold.", "This is a very sturdy paper clip!", "This is what is left of the shovel the workers used in the boiler room.", "You have a tasty looking slab of ham.  It is making quite a mess of your pocket!", "You have a handful of metal scraps that you collected from the area around the engine.", "This is a long piece of sturdy string.", "These matches are from yer brother's cabin! You have 5 matches left.", "These matches are from yer brother's cabin! You have 4 matches left.", "These matches are from yer brother's cabin! You have 3 matches left.", "These matches are from yer brother's cabin! You have 2 matches left.", "These matches are from yer brother's cabin! You have 1 match left.", "As trusty as my mule may be, just follow him,and he'll lead you to me!", "Branding irons are fairly common articles in these parts. But this one is a rare brand indeed!! Looks like a horseshoe and a key!!", "The fresh catch of the day is in your hands!  Mmmmmmmm!", "This solid gold disk was lost on the ancient Spanish road in Panama centuries ago. It is priceless!", "If a man knows how to operate a pan properly, he can be a rich man!", "You have a steel key in your possession. Its purpose is very special.", "This magnet was left to you by your brother, so there must be some good reason for it!", "Dear Jerrod, if you're looking for gold, then find me. Make sure noone follows you! Your brother, Jake, alias James Wilson Marshall", "This string is very fine and thin.  Its intended purpose must be an easy one!", "You are heaping gold upon gold!!  You hope it never ends!!", "The message is written on a folded piece of paper with only one word visible on the outside...\n\nCONFIDENTIAL!!" };
	/// <summary>
	/// German counterpart of the English descriptions. It must stay index-aligned with the other
	/// three item arrays, since Items.Descriptions reads it with the same index.
	/// </summary>
	static string[] m_asGermanItemDescriptions = { "Das ist der Schlüssel zu deinem Haus. Front Street 10.", "Eine Handvoll Geld!", "Mit dieser Fahrkarte fährst du mit der Kutsche von Brooklyn nach Buffalo. Dann geht es auf dem Wasserweg mit einem Dampfschiff weiter nach Independence, Missouri.", "Das ist ein schöner Strauß Blumen. Er ist für etwas Besonderes gedacht!", "Dieses Foto bringt dir viele Erinnerungen zurück!","Das ist mein Quartals-Kontoauszug, von der Brooklyn Bank. Am Tag der Erstellung habe ich auf meinem Konto mit der Nummer 2371, 200$ Guthaben.", "Das ist eine neuwertige Goldmünze aus dem Jahre 1848!", "Das ist der Brief von deinem vermissten Bruder Jake. Da sind ein paar interessante Löcher drin. Es sieht so aus, als wären sie bewusst gemacht.", "Der Briefumschlag ist arg mitgenommen, von der Reise quer durch den Kontinent. Es ist keine Absenderadresse zu finden. Oben rechts ist der Poststempel und eine Briefmarke.", "Dieses Goldkörnchen ist der Beweis: Jake hat GOLD gefunden!", "Nägel!", "Mit der Hilfe dieser Hacke kannst du mit ein bisschen Glück den Grundstein für deine glückliche Zukunft legen!", "Diese Schaufel könnte dir helfen, reich zu werden!", "Ein Sack mit 100% Bullen-Dünger. Was wirst du damit wohl machen?", "Feines Bauholz!", "Ein langes Seil.", "Das ist ein rostbeständiger Edelstahl-Eimer. Davon gibt es nicht viele!", "Diese Kette sieht sehr robust aus.", "Wenn du in Regionen mit vielen Moskitos gelangst, solltest du dieses Netz tragen. Es schützt dich vor Insektenbissen.", "In dunklen Gegenden kann diese Laterne dein treuester Begleiter werden!", "Orangenfrüchte können wahre Wunder bewirken und einen Körper gesund halten!", "Diese Bohnen beinhalten viele Proteine und andere Vitamine.", "Viele Leute mögen keine Erbsen, aber sie könnten trotzdem hilfreich sein!", "Aus diesem Mehl kann man leckere Zimtschnecken machen. Deine Mutter konnte so etwas sehr gut!", "Gemüse ist für eine ausgewogene Ernährung sehr wichtig.", "Lange und kurze Rohre!!", "Mit dieser Fahrkarte reist du über das Kap Hoorn nach Kalifornien.", "Mit dieser Fahrkarte reist du über Panama nach Kalifornien.", "Ein abgenutztes schwarzes Buch. Die Seiten haben einen Goldrand.", "Eine einfache Büroklammer!", "Das ist der Rest einer Schaufel, den die Arbeiter im Kesselraum benutzt haben.", "Es sieht aus wie ein leckeres Stück Fleisch! Es ruiniert deine Tasche!", "Eine Handvoll Metallstücke, die du bei der Maschine aufgesammelt hast.", "Das ist eine lange Schnur.", "Diese Streichhölzer sind aus der Hütte von deinem Bruder. 5 Streichhölzer sind noch übrig.", "Diese Streichhölzer sind aus der Hütte von deinem Bruder. 4 Streichhölzer sind noch übrig.", "Diese Streichhölzer sind aus der Hütte von deinem Bruder. 3 Streichhölzer sind noch übrig.", "Diese Streichhölzer sind aus der Hütte von deinem Bruder. 2 Streichhölzer sind noch übrig.", "Diese Streichhölzer sind aus der Hütte von deinem Bruder. 1 Streichholz ist noch übrig.", "Vertraue meinem Maultier, folge ihm einfach, und er führt dich zu mir!", "Brandeisen sind sehr beliebt in dieser Gegend. Dieses sieht aus wie ein Hufeisen mit einem Schlüssel!", "Der Fang des Tages ist deiner Hand! Mmmmmmmmmm!", "Eine Scheibe aus reinem Gold, die du auf der spanischen Straße in Panama gefunden hast. Unbezahlbar!", "Wenn man weiß, wie man die Pfanne richtig einsetzt, kann sie einem Reichtum bringen!", "Das ist ein besonderer Schlüssel aus Stahl.", "Diesen Magnet hat dein Bruder Jake zurückgelassen. Du wirst ihn sicher brauchen!", "Lieber Jerrod, wenn du nach Gold suchst, dann finde mich! Achte darauf, dass dir niemand folgt! Dein Bruder Jake, auch bekannt als James Wilson Marshall", "Dieser Faden ist sehr fein und dünn. Er hält nicht viel aus!", "Du hast Gold gefunden!! Du hoffst, es geht so weiter!", "Die Nachricht wurde auf ein gefaltetes Stück Papier geschrieben, auf dem außen nur ein Wort steht ...\n\nVERTRAULICH!!" };

    /// <summary>
    /// Each accessor below evaluates GameData.English afresh and builds nothing ahead of time, so a
    /// menu that re-reads its labels after a language change shows the new text.
    /// </summary>
    public static string SmartCursor() { return GameData.English ? "Smart Cursor" : "Automatischer Cursor"; }
    public static string YesOrNo() { return GameData.English ? "yes or no?:" : "Ja oder Nein?:"; }
    public static string Caption() { return GameData.English ? "Show Caption" : "Beschriftung"; }
    /// <summary>
    /// Returns the same label in both branches, so this text does not change with the language
    /// setting.
    /// </summary>
    public static string AGIStyle() { return GameData.English ? "AGI Style" : "AGI Style"; }
	public static string Voices() { return GameData.English ? "Voices" : "Sprachausgabe"; }
	public static string Yes() { return GameData.English ? "Yes" : "Ja"; }
    public static string No() { return GameData.English ? "No" : "Nein"; }
    /// <summary>
    /// Like the AGI Style label, gives identical text for both languages.
    /// </summary>
    public static string ButtonOk() { return GameData.English ? "Ok" : "Ok"; }
    public static string ButtonCancel() { return GameData.English ? "Cancel" : "Abbrechen"; }
    public static string ButtonResume() { return GameData.English ? "Resume game" : "Spiel fortsetzen"; }
    public static string ButtonStartNewGame() { return GameData.English ? "Start new game" : "Neues Spiel starten"; }
    public static string ButtonOptions() { return GameData.English ? "Options" : "Optionen"; }
    public static string ButtonCredits() { return GameData.English ? "Credits" : "Mitwirkende"; }
    public static string ButtonQuit() { return GameData.English ? "Quit game" : "Spiel verlassen"; }
    public static string ConfirmationDialogQuit() { return GameData.English ? "Do you really want to leave the game?" : "Willst du wirklich das Spiel verlassen?"; }
    public static string ButtonLoadGame() { return GameData.English ? "Load Game" : "Spiel laden"; }
    public static string ButtonSaveGame() { return GameData.English ? "Save Game" : "Spiel speichern"; }
    public static string ButtonResolution() { return GameData.English ? "Resolution" : "Auflösung"; }
    public static string ButtonLanguage() { return GameData.English ? "Language:" : "Sprache:"; }
    public static string ButtonControls() { return GameData.English ? "Control:" : "Steuerung:"; }
    public static string ButtonQuality() { return GameData.English ? "Graphic Settings:" : "Grafikqualität:"; }

    /// <summary>
    /// Each call allocates a new array, so a caller may modify the result freely. Both language
    /// variants keep the same order, so a stored index keeps its meaning after a language switch;
    /// for example, index 1 selects "Point&amp;Click" in either list.
    /// </summary>
    public static string[] ControlOptions() { return GameData.English ? new string[] {"Command-line", "Point&Click"} : new string[] { "Befehlseingabe", "Point&Click" }; }
    /// <summary>
    /// Index 0 is the low setting and index 1 the high one in both languages, so a saved quality
    /// index is independent of the display language.
    /// </summary>
    public static string[] QualityOptions() { return GameData.English ? new string[] { "Low", "High" } : new string[] { "Niedrig", "Hoch" }; }
	/// <summary>
	/// The option names are themselves translated, but the order is fixed: index 0 is English and
	/// index 1 German in either list. A selection index therefore means the same language whichever
	/// list was shown.
	/// </summary>
	public static string[] LanguageOptions() { return GameData.English ? new string[] { "English", "German" } : new string[] { "Englisch", "Deutsch" }; }

    public static string ButtonSave() { return GameData.English ? "Save" : "Speichern"; }
    public static string ButtonLoad() { return GameData.English ? "Load" : "Laden"; }
    public static string Empty() { return GameData.English ? "- empty -" : "- leer -"; }
    /// <summary>
    /// The message contains a line break followed by a space, so the second sentence starts on its
    /// own line with a leading blank.
    /// </summary>
    public static string CouldntSave() { return GameData.English ? "The game couldn't be saved.\n Please check your available disc space and try again." : "Das Spiel konnte nicht gespeichert werden.\n Prüfe bitte deinen verfügbaren Speicherplatz und versuche es erneut."; }
    public static string CouldntLoad() { return GameData.English ? "The game couldn't be loaded.\n Please restart the game and try again." : "Das Spiel konnte nicht geladen werden.\n Starte bitte das Spiel neu und versuche es nochmal."; }
    /// <summary>
    /// Returns the announcement as three separate entries in a fixed order. Only the second entry
    /// contains embedded blank lines (\n\n), which separate its last sentence from the first.
    /// </summary>
    public static string[] GoldRushStarted() { return GameData.English ? new string[] { "We interrupt this game for a very important announcement:", "President Polk has confirmed the reports of the discovery of gold in California.\n\nTHE RUSH IS ON!", "Property values in town are dropping. Ticket prices for passages to California are rising dramatically." } : new string[] { "Wir unterbrechen das Spiel für eine wichtige Bekanntmachung:", "Präsident Polk hat die Gerüchte über die Goldfunde in Kalifornien bestätigt.\n\nDAS WETTRENNEN UM DAS GOLD HAT BEGONNEN!", "Die Immobilienwerte in der Stadt fallen. Die Preise für Reisen nach California steigen enorm." }; }
    /// <summary>
    /// Begins with a space and an arrow marker, then concatenates UpdateUrl(). Both halves read the
    /// language flag, so the sentence and the address come from the same language branch.
    /// </summary>
    public static string UpdateText() { return GameData.English ? " => A new update is available at: " + UpdateUrl() : " => Ein neues Update ist Verfügbar unter: " + UpdateUrl(); }
    /// <summary>
    /// Chooses between two address strings that differ only by a language segment; no request is
    /// made here, the text is only returned.
    /// </summary>
    public static string UpdateUrl() { return GameData.English ? "http://www.game-studio.example/en/?nav=downloads" : "http://www.game-studio.example/de/?nav=downloads"; }


    /// <summary>
    /// Groups the item text lookups; its members are static, so the struct is never instantiated
    /// for them.
    /// </summary>
    public struct Items
    {
        /// <summary>
        /// Valid indices run from 0 to 49; anything outside that range throws an
        /// IndexOutOfRangeException from the array access rather than returning a fallback. For
        /// example, Names(38) gives "One match" in English and "Ein Streichholz" in German.
        /// </summary>
        public static string Names(int nIndex) { return GameData.English ? m_asEnglishItemNames[nIndex] : m_asGermanItemNames[nIndex]; }
        /// <summary>
        /// Uses the same index space as Names, so Names(n) and Descriptions(n) always describe the
        /// same item as long as the four arrays stay aligned.
        /// </summary>
        public static string Descriptions(int nIndex) { return GameData.English ? m_asEnglishItemDescriptions[nIndex] : m_asGermanItemDescriptions[nIndex]; }

        /// <summary>
        /// Returns a one-row table of six strings: an identifier "0", the multi-line letter body, a
        /// speaker label and three empty fields. This is the same row shape the scene stage tables
        /// use.
        /// </summary>
        public static string[,] GetLetterText()
        {
            // Line breaks inside the body are literal \n characters, so the text is pre-wrapped
            // and a caller displays it without reflowing. Only the body differs between the
            // languages; the identifier and speaker fields are identical.
            return GameData.English ? new string[,] { { "0", "Jan. 25, 1848\n\nJerrod,\n\nThis letter is of GREAT importance,\nas you will FIND. I live IN THE\narea drained by the AMERICAN RIVER.\nToday I buried Pa in a nearby\ncemetery. Only you will understand.\nCome here quickly.\n\nFarewell,\nJake\n\nP.S. Bring family photo from home\nso I will know it's you.", "Story-Teller", string.Empty, string.Empty, string.Empty } }
                              : new string[,] { { "0", "25. Januar 1848\n\nLieber Jerrod,\n\nes ist sehr WICHTIG, dass du\n diesen Brief FINDEST. Ich liebe \nIN DER nahen Umgebung am\nAMERICAN River. Heute habe ich Vater\nam nahgelegenen Friedhof\nbegraben. Nur du wirst das verstehen.\nKomme schnell hierhin.\n\nLebewohl,\nJake\n\nP.S. Bringe das Familienfoto mit\ndamit ich weiß, dass du es bist.", "Story-Teller", string.Empty, string.Empty, string.Empty } };
        }

        public static string[,] GetStampText()
        {
            return GameData.English ? new string[,] { { "0", "GET STAMP TEXT", "Story-Teller", string.Empty, string.Empty, string.Empty } }
                                    : new string[,] { { "0", "BRIEFMARKE TEXT", "Story-Teller", string.Empty, string.Empty, string.Empty } };
        } 
    }


    /// <summary>
    /// Generic replies for actions that have no scene-specific response, grouped so any scene can
    /// reuse them.
    /// </summary>
    public struct Standard
    {
	    /// <summary>
	    /// Farewell line used when a conversation is cut short.
	    /// </summary>
	    public static string AbortConversation() { return GameData.English ? "I've got to go. See ya." : "Ich muss weiter. Mach‘s gut."; }

        /// <summary>
        /// Used when looking at something yields nothing, as opposed to LookFarAway, which covers
        /// the case where the target is out of range.
        /// </summary>
        public static string LookDontWork() { return GameData.English ? "You see nothing important here now." : "Hier gibt es nichts Interessantes zu sehen."; }
        public static string TakeDontWork() { return GameData.English ? "You can't do anything with it." : "Damit kannst du nichts anfangen."; }
        /// <summary>
        /// This reply and the two after it are the "too far" responses, one each for talking,
        /// moving and examining.
        /// </summary>
        public static string ManFarAway() { return GameData.English ? "The man isn't close enough to speak to." : "Der Mann ist zu weit entfernt, um mit ihm zu sprechen."; }
        public static string ItemFarAway() { return GameData.English ? "It isn't possible to go there directly from here." : "Es ist nicht möglich, von hier aus dort direkt hinzugehen."; }
        public static string LookFarAway() { return GameData.English ? "It isn't possible to examine it from here." : "Von hier aus kann ich das nicht genau erkennen."; }
    }

    /// <summary>
    /// Ferry guard dialogue. The two lists differ only at index 1, which offers either to buy a
    /// ticket or to present one, so index 0 (farewell) and index 2 (ferry question) keep the same
    /// positions in both.
    /// </summary>
    public struct Scene14
    {
        /// <summary>
        /// Three entries, ordered farewell, buy a ticket, ask about the next ferry.
        /// </summary>
        public static string[] GuardWithoutTicketChoices() { return GameData.English ? new string[] { "Bye", "I want to buy a ticket!", "Hello. When is the next ferry due?" } : new string[] { "Ich muss weiter.", "Ich möchte gerne eine Fahrkarte kaufen!", "Hallo. Wann kommt die nächste Fähre an?" }; }
        /// <summary>
        /// Three entries, ordered farewell, hand over the ticket, ask about the next ferry.
        /// </summary>
        public static string[] GuardWithTicketChoices() { return GameData.English ? new string[] { "Bye", "Here is my ticket!", "Hello. When is the next ferry due?" } : new string[] { "Ich muss weiter.", "Hier ist meine Fahrkarte!", "Hallo. Wann kommt die nächste Fähre an?" }; }
    }

    /// <summary>
    /// Bank dialogue lists. Every list here opens with the farewell at index 0.
    /// </summary>
    public struct Scene22
    {
        /// <summary>
        /// Five entries. The balance question sits at index 3 here, but at index 2 in
        /// BankerChoicesWithoutQuail because the request to see Mr. Quail (index 2) is absent
        /// there.
        /// </summary>
        public static string[] BankerChoices() { return GameData.English ? new string[] { "Bye", "I want to hold up the bank!", "I want to speak to Mr. Quail please.", "What is the balance of my account?", "Hi. I want to get my savings, please!" } : new string[] { "Ich muss weiter.", "Ich möchte die Bank ausrauben!", "Ich würde bitte gerne mit Mister Quail sprechen.", "Wie ist mein Kontostand?", "Hallo. Ich würde gerne meine Ersparnisse mitnehmen!" }; }
        /// <summary>
        /// Four entries: the full banker list minus the Mr. Quail request, so every entry after
        /// index 1 moves up by one position.
        /// </summary>
        public static string[] BankerChoicesWithoutQuail() { return GameData.English ? new string[] { "Bye", "I want to hold up the bank!", "What is the balance of my account?", "Hi. I want to get my savings, please!" } : new string[] { "Ich muss weiter.", "Ich möchte die Bank ausrauben!", "Wie ist mein Kontostand?", "Hallo. Ich würde gerne meine Ersparnisse mitnehmen!" }; }
        /// <summary>
        /// Three entries: farewell, ask for the account number, ask for the savings.
        /// </summary>
        public static string[] MrQuailChoices() { return GameData.English ? new string[] { "Bye", "Hello Mr. Quail. I didn't have my account number in my head. Can you tell it to me?", "Hi. I want to get my savings, please!" } : new string[] { "Ich muss weiter.", "Hallo Mister Quail. Ich habe leider meine Kontonummer nicht im Kopf...", "Hallo. Ich würde gerne meine Ersparnisse mitnehmen!" }; }
    }

    public struct Scene24
    {
        /// <summary>
        /// Two entries: farewell at index 0, the mailbox request at index 1.
        /// </summary>
        public static string[] PostmanChoices() { return GameData.English ? new string[] { "Bye", "Could you please check my mailbox for me?" } : new string[] { "Ich muss weiter.", "Könntest du bitte schauen, ob Post für mich angekommen ist?" }; }
    }

    public struct Scene27
    {
        /// <summary>
        /// Three entries: farewell, quit the job, and small talk at index 2.
        /// </summary>
        public static string[] BossChoices() { return GameData.English ? new string[] { "Bye", "Hi. I have to quit my job. I want to search for my brother.", "Hi, how are you?" } : new string[] { "Ich muss weiter.", "Hallo. Ich muss leider meinen Job kündigen. Ich möchte meinen Bruder suchen.", "Hallo, wie geht es dir?" }; }
    }

    public struct Scene31
    {
        /// <summary>
        /// Two entries: farewell, then the request to travel.
        /// </summary>
        public static string[] TicketsellerChoices() { return GameData.English ? new string[] { "Bye", "I want to travel to California." } : new string[] { "Ich muss weiter.", "Ich möchte nach Kalifornien reisen." }; }
    }

    /// <summary>
    /// Holds the route choice; unlike the dialogue lists, it has no farewell entry.
    /// </summary>
    public struct Scene3
    {
        /// <summary>
        /// Index 0 is the Panama route and index 1 the Cape Horn route. The first entry reads
        /// "Panama" in both languages, but the order is the same in each, so only the index needs
        /// checking.
        /// </summary>
        public static string[] TicketChoices() { return GameData.English ? new string[] { "Panama", "Cape Horn" } : new string[] { "Panama", "Kap Horn" }; }
    }

    public struct Scene28
    {
        /// <summary>
        /// Two entries: farewell, then entry into the buying list below.
        /// </summary>
        public static string[] RandChoices() { return GameData.English ? new string[] { "Bye", "I think I want to buy something!" } : new string[] { "Ich muss weiter.", "Ich glaube, ich möchte etwas kaufen!" }; }
        /// <summary>
        /// Fifteen entries, with farewell at index 0 and one goods line at each of indices 1 to 14.
        /// The caller must map indices in this order; for example, the lantern is index 4 and the
        /// wheelbarrow index 14, in both languages.
        /// </summary>
        public static string[] RandBuyChoices() { return GameData.English ? new string[] { "Bye", "I want to buy the shovel.", "I want to buy the pipe.", "I want to buy the butter churn.", "I want to buy the lantern.", "I want to buy the mosquito net.", "I want to buy the chains.", "I want to buy the bucket.", "I want to buy the calendar.", "I want to buy the rope.", "I want to buy the beam.", "I want to buy the manure.", "I want to buy the pick.", "I want to buy the nails.", "I want to buy the wheelbarrow." } : new string[] { "Ich muss weiter.", "Ich möchte die Schaufel kaufen.", "Ich möchte das Rohr kaufen.", "Ich möchte das Butterfass kaufen.", "Ich möchte die Laterne kaufen.", "Ich möchte das Moskitonetz kaufen.", "Ich möchte die Kette kaufen.", "Ich möchte den Eimer kaufen.", "Ich möchte den Kalender kaufen.", "Ich möchte das Seil kaufen.", "Ich möchte das Bauholz kaufen.", "Ich möchte den Bullendünger kaufen.", "Ich möchte die Hacke kaufen.", "Ich möchte die Nägel kaufen.", "Ich möchte die Schubkarre kaufen." }; }
    }

    public struct Scene32
    {
        /// <summary>
        /// Six entries: farewell at index 0, then beans, peas, flour, vegetables and fruit at
        /// indices 1 to 5.
        /// </summary>
        public static string[] GroceryChoices() { return GameData.English ? new string[] { "Bye", "I think i want to buy beans!", "I want to buy some peas!", "I want to buy some flour!", "I want to buy some vegetables!", "I think i want to buy some fruits!" } : new string[] { "Ich muss weiter.", "Ich glaube, ich möchte Bohnen kaufen!", "Ich möchte Erbsen kaufen!", "Ich möchte etwas Mehl kaufen!", "Ich möchte Gemüse kaufen!", "Ich glaube, ich möchte ein paar Früchte kaufen!" }; }
    }

    public struct Scene60
    {
        /// <summary>
        /// Maps a stage number from 1 to 6 to a one-row table of six strings: an identifier, the
        /// place name, a speaker label and three empty fields. The identifier suffix is unId + 4;
        /// for example, unId 3 gives "60_7" with "Toledo!".
        /// </summary>
        public static string[,] StageInfo(uint unId)
        {
            // Switching on an unsigned id means that only the six listed values yield a row; every
            // other value, including 0, falls through to the empty table.
            switch (unId)
            {
                case 1 : 
                    return new string[,] { { "60_5", "Lake Erie!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 2 : 
                    return new string[,] { { "60_6", "Cleveland!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 3 : 
                    return new string[,] { { "60_7", "Toledo!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 4 : 
                    return new string[,] { { "60_8", "Detroit!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 5 : 
                    return new string[,] { { "60_9", "Lake Huron!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 6 : 
                    return new string[,] { { "60_10", "Lake Michigan!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
            }

            // A 0 by 0 table is returned instead of null, so callers can test GetLength(0) == 0
            // without a null check.
            return new string[0, 0];
        }
    }

    public struct Scene64
    {
        /// <summary>
        /// Same row layout as Scene60.StageInfo, for three stages. Here the identifier suffix is
        /// unId + 11; for example, unId 1 gives "64_12" with "Ash Hollow!".
        /// </summary>
        public static string[,] StageInfo(uint unId)
        {
            switch (unId)
            {
                case 1 :
                    return new string[,] { { "64_12", "Ash Hollow!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 2 : 
                    return new string[,] { { "64_13", "Courthouse Rock!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
                
                case 3 :
                    return new string[,] { { "64_14", "Chimney Rock!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
            }

            // Any id other than 1, 2 or 3 yields an empty 0 by 0 table.
            return new string[0, 0];
        }
    }


    /// <summary>
    /// Store clerk lists in four variants, with and without a lantern offer and with and without
    /// the pan line. The position of each request therefore depends on the variant.
    /// </summary>
    public struct Scene86
    {
        /// <summary>
        /// Four entries: farewell, pan, shovel, lantern. Dropping the last entry gives the
        /// without-lantern variant below with the same indices.
        /// </summary>
        public static string[] ClerkChoicesWithLantern() { return GameData.English ? new string[] { "Bye", "I need a pan.", "I need a shovel.", "I need a lantern." } : new string[] { "Ich muss weiter.", "Ich brauche eine Pfanne.", "Ich brauche eine Schaufel.", "Ich brauche eine Laterne." }; }
        public static string[] ClerkChoicesWithoutLantern() { return GameData.English ? new string[] { "Bye", "I need a pan.", "I need a shovel." } : new string[] { "Ich muss weiter.", "Ich brauche eine Pfanne.", "Ich brauche eine Schaufel." }; }
        /// <summary>
        /// The mobile variants omit the pan line, so the shovel request moves from index 2 to index
        /// 1 and the lantern request from index 3 to index 2.
        /// </summary>
        public static string[] ClerkMobileChoicesWithLantern() { return GameData.English ? new string[] { "Bye", "I need a shovel.", "I need a lantern." } : new string[] { "Ich muss weiter.", "Ich brauche eine Schaufel.", "Ich brauche eine Laterne." }; }
        /// <summary>
        /// Two entries only: farewell and the shovel request.
        /// </summary>
        public static string[] ClerkMobileChoicesWithoutLantern() { return GameData.English ? new string[] { "Bye", "I need a shovel." } : new string[] { "Ich muss weiter.", "Ich brauche eine Schaufel." }; }
    }

    public struct Scene93
    {
        /// <summary>
        /// Returns a one-row table of five strings: an identifier, the narration line and three
        /// empty fields. It has no speaker-label column, unlike the six-column rows above.
        /// </summary>
        public static string[,] JumpOnVine()
        {
            return GameData.English ? new string[,] { { "93_38", "You are on your way to the vine.", string.Empty, string.Empty, string.Empty } }
                                    : new string[,] { { "93_38", "Du springst an die Liane.", string.Empty, string.Empty, string.Empty } };
        }

        /// <summary>
        /// Same five-column shape as JumpOnVine. Only the line text differs between languages; the
        /// identifier "93_44" is shared.
        /// </summary>
        public static string[,] JumpOffVine()
        {
            return GameData.English ? new string[,] { { "93_44", "The road look clear, so get down from here!", string.Empty, string.Empty, string.Empty } }
                                    : new string[,] { { "93_44", "Die Straße ist leer. Nun kannst du runter!", string.Empty, string.Empty, string.Empty } };
        }
    }


    public struct Scene114
    {
        /// <summary>
        /// Three entries: farewell, ask about the departure time, and the decision to head west at
        /// index 2.
        /// </summary>
        public static string[] CaptainGrassChoices() { return GameData.English ? new string[] { "Bye", "When was the right time to leave, again?", "I think it's time to head west!" } : new string[] { "Ich muss weiter.", "Wann war nochmal die richtige Zeit um aufzubrechen?", "Ich denke, dass es Zeit ist, Richtung Westen weiterzuziehen!" }; }
    }


    public struct Scene116
    {
        /// <summary>
        /// Five entries: farewell, then young oxen, mules and mature oxen at indices 1 to 3, and
        /// the request for advice at index 4.
        /// </summary>
        public static string[] OxSellerChoices() { return GameData.English ? new string[] { "Bye", "The young oxen please!", "I take the mules!", "The mature oxen please!", "Which animals would you suggest?" } : new string[] { "Ich muss weiter.", "Die jungen Ochsen bitte!", "Ich nehme die Maultiere!", "Die ausgewachsenen Ochsen bitte!", "Welche Tiere kannst du mir empfehlen?" }; }
    }

    public struct Scene121
    {
        /// <summary>
        /// Single-word direction labels, translated on each call like the menu strings.
        /// </summary>
        public static string East() { return GameData.English ? "East" : "Osten"; }
        public static string South() { return GameData.English ? "South" : "Süden"; }
    }


    public struct Scene137
    {
        /// <summary>
        /// Six entries with farewell at index 0. The room 11 rental is index 1, the key request
        /// index 2, the message question index 3, the room 12 question index 4 and the general
        /// rental request index 5.
        /// </summary>
        public static string[] HotelManChoices() { return GameData.English ? new string[] { "Bye", "I want to rent room number 11!", "Can you please give me my key?", "Is there a message for me?", "Hello. Is room number 12 available?", "I want to rent a room." } : new string[] { "Ich muss weiter.", "Ich möchte gerne das Zimmer 11 mieten!", "Kann ich bitte meinen Schlüssel haben?", "Gibt es Mitteilungen für mich?", "Hallo. Ist das Zimmer 12 noch frei?", "Ich möchte ein Zimmer mieten." }; }
    }

	public struct AgiInventory
	{
        /// <summary>
        /// Heading shown above the carried items in the AGI style inventory view; it is translated
        /// like the other labels.
        /// </summary>
        public static string Description() { return GameData.English ? "You are carrying:" : "Du trägst bei dir:"; }
	}
}
