/*
 * Builds a crossword grid of one-letter text boxes from a fixed puzzle layout, lets the user type
 * answers, and tracks which typed letters are covered by letters chosen from logged QSOs. On Load
 * the puzzle's cell strings create the boxes, group them into across and down words, link
 * neighbouring boxes for keyboard movement, fill a sortable QSO list and restore saved letters.
 * Each text change recomputes box colours, the letters still needing a QSO, the list's Using
 * column and the count of covered words, then writes the grid back to settings. The Loaded flag
 * orders these steps: nothing is saved and no word is counted until Load has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
  public class WordSearchCrosswordAnswers : UserControl
  {
    /// <summary>
    /// One entry per QSO given to the internal constructor, kept in that order; Load adds a list
    /// row for each, and ClaimedQsoList scans it in the same order, so the first QSO for a letter
    /// wins.
    /// </summary>
    private readonly List<WordSearchCrosswordAnswers.Qso> QsoList;
    /// <summary>
    /// Builds only the designer controls and leaves QsoList and PuzzleId unset; Load reads QsoList,
    /// so a working control has to come through the internal constructor, which chains here first.
    /// </summary>
    private WordSearchCrosswordAnswers() : base()
    {
      InitializeComponent();
	  }

    /// <summary>
    /// Copies each award QSO into a Qso, taking its Explain text as the chosen letter. A null
    /// Explain makes Load throw at qso.Chosen.Length, which Load's catch only logs, and qsos itself
    /// must not be null because its Count sizes the list.
    /// </summary>
    internal WordSearchCrosswordAnswers(WordSearchCrosswordAnswers.WordSearchPuzzle.PuzzleId puzzleId, List<FistsAwardQso> qsos) : this()
    {
      PuzzleId = puzzleId;
      QsoList = new List<Qso>(qsos.Count);
      foreach (var q in qsos) { QsoList.Add(new Qso(q.Explain, q.Callsign, q.StartTime, q.Band)); }
    }

    /// <summary>
    /// Row model kept in each list view item's Tag. Only the first character of Chosen is matched
    /// against grid letters, and Used mirrors the list's Using column, rewritten on every grid text
    /// change.
    /// </summary>
    public class Qso
    {
      public string Chosen;
      public bool Used;
      public string Available;
      public Callsign Callsign;
      public DateTime StartTime;
      public string Band;
      public Qso(string chosen, Callsign callsign, DateTime startTime, string band)
      {
        Chosen    = chosen;
        this.Used = false;
        Callsign = callsign;
        StartTime = startTime;
        Band      = band;
      }
    }
    /// <summary>
    /// Closes whichever clue or instruction window is open and drops the reference; both are
    /// separate forms, so they outlive this control unless closed here. Failures are logged, not
    /// rethrown.
    /// </summary>
    public void Closing()
    {
      try
      {
        if (CluesInformationForm != null)
        {
          CluesInformationForm.Close();
          CluesInformationForm = null;
        }
        if (InstructionsInformationForm != null)
        {
          InstructionsInformationForm.Close();
          InstructionsInformationForm = null;
        }
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Used as a set of the first characters of every non-empty Chosen (key equals value).
    /// SortedList keeps the keys ordered, so the "Letters from QSOs" box lists them alphabetically.
    /// Matching is case-sensitive: a chosen 'b' never matches the capitals the grid stores.
    /// </summary>
    private readonly SortedList<char, char> LettersFromQsos = new SortedList<char, char>(26);

    /// <summary>
    /// False until Load has built the grid and restored saved letters. SaveSettings and
    /// CompleteWordCount do nothing while it is false, so the TextChanged events raised by
    /// LoadSettings neither overwrite the saved string half-way nor count words early.
    /// </summary>
    private bool Loaded = false;
    /// <summary>
    /// Per-box data kept in each letter TextBox's Tag. Label is the clue number drawn over a box
    /// that starts a word, Word is set only from across words (a box only in down words keeps
    /// null), and the four links are filled by Load's navigation pass.
    /// </summary>
    public class LetterBoxTag
    {
      public Qso Qso                 = null;
      public WinFormsControls.TransparentLabel Label = null;
      public Word Word               = null;
      public TextBox Right, Left, Down, Up; // For navigation around the puzzle. null if no adjacent LetterBox in a direction.
      public LetterBoxTag()
      {
        Qso = null;
        Label = null;
        Right = Left = Down = Up = null;
      }

      /// <summary>
      /// The argument is cast with 'as', so anything that is not a TextBox causes a
      /// NullReferenceException on .Tag, and a TextBox without a LetterBoxTag yields null.
      /// </summary>
      public static LetterBoxTag ToLetterBoxTag(object textBox)
      {
        return (textBox as TextBox).Tag as LetterBoxTag;
      }
    }
    /// <summary>
    /// Letter boxes in creation order, row by row and left to right. The saved-answers string holds
    /// one character per box in exactly this order, so changing the scan order in Load would
    /// scramble restored letters.
    /// </summary>
    private readonly List<TextBox> AllTextBoxes = new List<TextBox>(256);
    /// <summary>
    /// Words in the order their starting cells are met in the row-major scan; the hex digits in
    /// each cell string index straight into these lists, so a word must be added before any cell
    /// refers to it.
    /// </summary>
    private readonly List<Word> WordsAcross = new List<Word>();
    private readonly List<Word> WordsDown   = new List<Word>();
    /// <summary>
    /// Running clue number, raised once per cell that starts an across word, a down word or both.
    /// </summary>
    private int ClueNumber = 0;
    private readonly List<WinFormsControls.TransparentLabel> ClueNumberList = new List<WinFormsControls.TransparentLabel>();
    enum Direction { None=0, Left, Right, Up, Down };
    /// <summary>
    /// Carries the typing direction between key presses: KeyPress keeps moving this way, and arrow
    /// keys in KeyDown set it.
    /// </summary>
    private Direction _direction = Direction.None;

    internal readonly WordSearchCrosswordAnswers.WordSearchPuzzle.PuzzleId PuzzleId;
    internal WordSearchCrosswordAnswers.WordSearchPuzzle Puzzle;

    /// <summary>
    /// Set only by KeyDown: when a key arrives in a different box than last time, the old current
    /// box becomes the previous one.
    /// </summary>
    private TextBox PreviousLetterBox = null;
    private TextBox CurrentLetterBox  = null;
    private WordSearchCrosswordInformation CluesInformationForm = null;
    private WordSearchCrosswordInformation InstructionsInformationForm = null;

    /// <summary>
    /// One answer: its clue number and its boxes in reading order, left to right for across and top
    /// to bottom for down, as Load adds them.
    /// </summary>
    public class Word
    {
      public int ClueNumber = 0;
      public List<TextBox> Letters = new List<TextBox>();
      private Word() : base() { }
      public Word(int clueNumber) : this()
      {
        ClueNumber = clueNumber;
      }
    }

    /// <summary>
    /// Rebuilt from the boxes on every read. Each word becomes one string with '*' for a box not
    /// holding exactly one character, keyed by the two-digit clue number and direction; clue 5
    /// across with boxes T, empty, S, T gives key "05 across " and value "T*ST". SortedList.Add
    /// throws on a repeated key, but clue numbers are distinct within each direction.
    /// </summary>
    public SortedList<string, string> Answers
    {
      get
      {
        var rc = new SortedList<string, string>(64);
        foreach (var word in WordsAcross)
        {
          var chars = new StringBuilder(64);
          foreach (var i in word.Letters)
          {
            char c = (i.TextLength == 1) ? i.Text[0] : '*';
            chars.Append(c);
          }
          rc.Add($"{word.ClueNumber:00} across ", chars.ToString());
        }
        foreach (var word in WordsDown)
        {
          var chars = new StringBuilder(64);
          foreach (var i in word.Letters)
          {
            char c = (i.TextLength == 1) ? i.Text[0] : '*';
            chars.Append(c);
          }
          rc.Add($"{word.ClueNumber:00} down ", chars.ToString());
        }
        return rc;
      }
    }

    /// <summary>
    /// Redraws every clue-number label; called at the end of Load, on Paint and after a resize so
    /// the small labels show over the boxes.
    /// </summary>
    private void RefreshAllClueNumbers()
    {
      foreach (var label in ClueNumberList)
      {
        label.Refresh();
      }
    }

    /// <summary>
    /// Recodes Answers into strings keyed "A05", "D01" and so on. Capitals that some QSO supplies
    /// stay, other capitals become lower case by adding 0x20, and anything else, including the '*'
    /// for an empty box, becomes '#'. With letters from QSOs {T}, "T*ST" for 5 across becomes
    /// "A05:T#sT". Answers is read again for each key, so each lookup rebuilds it.
    /// </summary>
    public SortedList<string, string> WordsToList()
    {
      SortedList<string, string> Words = new SortedList<string,string>(32);
      foreach (var key in Answers.Keys)
      {
        var workings = new StringBuilder(32);
        foreach (var c in Answers[key])
        {
          char letter = (c >= 'A' && c <= 'Z') ? (LettersFromQsos.ContainsKey(c) ? c : (char)(c+0x20)) : '#';
          workings.Append(letter);
        }
        // The first two characters of an Answers key are the padded clue number, and the word
        // "across" picks the A prefix, otherwise D.
        var sortKey = ((key.Contains("across")) ? "A" : "D") + key.Substring(0, 2);
        Words.Add(sortKey, $"{sortKey}:{workings}");
      }
      return Words;
    }

    /// <summary>
    /// Sum of covered words in both directions; zero before Load finishes because CompleteWordCount
    /// checks Loaded.
    /// </summary>
    public int CompleteWordsCount { get => CompleteWordCount(WordsAcross)+CompleteWordCount(WordsDown); }
    /// <summary>
    /// Places a 10x10 label showing the current ClueNumber at the box's top-left corner, offset by
    /// (2,1). It is added to this control, not to the box, so BringToFront lifts it above the box;
    /// ClueNumberList and the tag's Label let later events redraw it.
    /// </summary>
    private WinFormsControls.TransparentLabel CreateTransparentLabel(TextBox textBox)
    {
      var rc = new WinFormsControls.TransparentLabel()
      {
        Text      = ClueNumber.ToString(),
        Location  = new Point(textBox.Left+2, textBox.Top+1),
        Font      = new Font("Microsoft Sans Serif", 6, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))),
        Size      = new Size(10, 10),
        Visible   = true,
        ForeColor = Color.Black,
      };
      Controls.Add(rc);
      rc.BringToFront();
      this.ClueNumberList.Add(rc);
      WordSearchCrosswordAnswers.LetterBoxTag tag = WordSearchCrosswordAnswers.LetterBoxTag.ToLetterBoxTag(textBox);
      tag.Label = rc;
      return rc;
    }

    /// <summary>
    /// Each cell string is read by position: character 0 'A' starts an across word, character 2 'D'
    /// starts a down word, and characters 1 and 3 are hex digits indexing WordsAcross and
    /// WordsDown, a space giving -1 from IndexOf. Only these four characters are read, and an
    /// all-space cell gets no box. Any exception, such as a clue number missing from ClueTexts, is
    /// logged and stops the build part-way with Loaded still false.
    /// </summary>
    private void WordSearchCrosswordAnswers_Load(object sender, EventArgs e)
    {
      try
      {
        // Create the letter boxes on the grid...
        Puzzle = new WordSearchCrosswordAnswers.WordSearchPuzzle(PuzzleId);
        // Only a puzzle that sets PanelLocation moves the lower panel, which is then stretched to
        // the control's bottom; Live2025 leaves it empty, so the designer position stays.
        if (Puzzle.PanelLocation != Point.Empty)
        {
          PnlControls.Location = Puzzle.PanelLocation;
          PnlControls.Size     = new Size(Width, Height-PnlControls.Top);
        }
        for (int row = 0; row < Puzzle.Boxes.Length; row++)
        {
          for (int col = 0; col < Puzzle.Boxes[row].Length; col++)
          {
            string text = Puzzle.Boxes[row][col];
            if (text.Trim().Length > 0)
            {
              // Boxes step 25 pixels across and 21 down while being 28 by 20, so neighbours
              // overlap by 3 pixels sideways. With Live2025's origin (43, 5) the cell in row 2,
              // column 10 lands at (293, 47).
              var letterBox = new TextBox()
              {
                Location    = new Point(Puzzle.LetterBoxStartLeft + (col*25), Puzzle.LetterBoxStartTop + (row*21)),
                Size        = new Size(28, 20),
                Visible     = true,
                MaxLength   = 1,
                TextAlign   = HorizontalAlignment.Center,
                BackColor   = Color.PeachPuff,
                Multiline   = false,
              };
              letterBox.KeyPress   += TxtLetter_KeyPress;
              letterBox.KeyDown    += TxtLetter_KeyDown;
              letterBox.KeyUp      += TxtLetter_KeyUp;
              letterBox.TextChanged += TxtLetter_TextChanged;
              letterBox.Enter      += TxtLetter_Enter;
              letterBox.Leave      += TxtLetter_Leave;
              letterBox.MouseEnter += TxtLetter_MouseEnter;
              letterBox.MouseLeave += TxtLetter_MouseLeave;

              Controls.Add(letterBox);
              AllTextBoxes.Add(letterBox);
              LetterBoxTag tag = new LetterBoxTag();
              letterBox.Tag    = tag;

              // A cell beginning "A0 2" starts across word 0 without starting a down word, and
              // joins WordsAcross[0] and WordsDown[2]; one beginning " 0 0" only joins
              // WordsAcross[0] and WordsDown[0]; one beginning "   4" joins only WordsDown[4].
              bool hasNumberAcross = (text[0] == 'A');
              bool hasNumberDown   = (text[2] == 'D');
              int acrossIndex      = "0123456789ABCDEF".IndexOf(Char.ToUpper(text[1]));
              int downIndex        = "0123456789ABCDEF".IndexOf(Char.ToUpper(text[3]));

              // A cell starting both an across and a down word raises the number once, so both
              // words share it.
              if (hasNumberAcross || hasNumberDown)
                ClueNumber++;

              WinFormsControls.TransparentLabel label = null;
              if (hasNumberAcross)
              {
                WordsAcross.Add(new Word(ClueNumber));
                label = CreateTransparentLabel(letterBox);
                label.Text = ClueNumber.ToString();
                // The clue text is looked up by direction letter plus the two-digit number, such
                // as "A05"; a missing key throws KeyNotFoundException and aborts Load.
                var text1 = Puzzle.ClueTexts[$"A{ClueNumber:00}"];
                toolTip.SetToolTip(label, $"{ClueNumber} across: {text1}");
                letterBox.SendToBack();
                label.BringToFront();
              }

              if (hasNumberDown)
              {
                WordsDown.Add(new Word(ClueNumber));
                // When the cell already got a label for its across word, the down clue is appended
                // to that label's tooltip on a new line instead of adding a second label.
                if (label == null)
                {
                  label = CreateTransparentLabel(letterBox);
                  label.Text = ClueNumber.ToString();
                }
                var tip = toolTip.GetToolTip(label);
                if (!string.IsNullOrEmpty(tip))
                  tip += "\r\n";
                var text2 = Puzzle.ClueTexts[$"D{ClueNumber:00}"];
                tip += $"{ClueNumber} down: {text2}";
                toolTip.SetToolTip(label, tip);
                letterBox.SendToBack();
                label.BringToFront();
              }

              // Cells are scanned row by row, so a word's starting cell, being its leftmost or
              // topmost cell, has added the word before any later cell refers to it; an index past
              // the list's end would throw.
              if (acrossIndex >= 0)
              {
                var across = WordsAcross[acrossIndex];
                across.Letters.Add(letterBox);
              }

              if (downIndex >= 0)
              {
                var down = WordsDown[downIndex];
                down.Letters.Add(letterBox);
              }
            }
          }
        }

        // Set up Letter/Textbox navigation...
        TextBox left  = null;
        // Navigation pass. left and up persist across words, so one chain runs through all across
        // words in list order: the last box of a word links Right to the first box of the next,
        // and the down pass likewise links one down word's last box Down to the next word's first.
        // Typing and arrows therefore flow from word to word in clue order.
        TextBox up    = null;
        foreach (var word in WordsAcross)
        {
          foreach (var letter in word.Letters)
          {
            var l = LetterBoxTag.ToLetterBoxTag(letter);
            // The only place Word is set, so it always names an across word.
            l.Word = word;
            if (left != null)
            {
              var prev      = LetterBoxTag.ToLetterBoxTag(left);
              l.Left        = left;
              prev.Right    = letter;
            }
            left = letter;
          }
        }
        // A crossing box gets Right and Left from the across pass and Up and Down from this pass,
        // so movement in either direction works from it.
        foreach (var word in WordsDown)
        {
          foreach (var letter in word.Letters)
          {
            var l = LetterBoxTag.ToLetterBoxTag(letter);
            if (up != null)
            {
              var previous  = LetterBoxTag.ToLetterBoxTag(up);
              l.Up          = up;
              previous.Down = letter;
            }
            up = letter;
          }
        }

        // Each QSO adds the first character of its Chosen text to LettersFromQsos once, and one
        // list row: chosen text, an empty Using cell, available letters, callsign, date, time and
        // band, in the column order both enums index.
        foreach (var qso in QsoList)
        {
          if (qso.Chosen.Length >= 1)
          {
            if (!LettersFromQsos.ContainsKey(qso.Chosen[0]))
            {
              LettersFromQsos.Add(qso.Chosen[0], qso.Chosen[0]);
            }
          }
          var lvwItem       = new ListViewItem(qso.Chosen);
          lvwItem.Tag       = qso;
          var available     = new StringBuilder(8);
          var letters       = qso.Callsign.BaseLetters;
          for (int i = 0; i < letters.Length; i++)
          {
            char c = letters[i];
            // Available keeps the callsign's base letters minus every occurrence of the chosen
            // letter: base letters "KXY" with chosen "X" give "KY". An empty Chosen keeps all
            // letters.
            if ((qso.Chosen.Length == 0) || (c != qso.Chosen[0]))
              available.Append(c);
          }
          lvwItem.SubItems.Add(string.Empty);
          lvwItem.SubItems.Add(available.ToString());
          lvwItem.SubItems.Add(qso.Callsign.ToString());
          lvwItem.SubItems.Add(Utilities.ToQsoListDateString(qso.StartTime));
          lvwItem.SubItems.Add(Utilities.ToQsoListTimeString(qso.StartTime));

          lvwItem.SubItems.Add(qso.Band);
          LvwQsos.Items.Add(lvwItem);
        }

        foreach (var c in LettersFromQsos.Keys)
        {
          TxtLettersFromQsos.Text += $"{c}  ";
        }
        // Restoring saved letters fires TextChanged for each box, which fills colours, needed
        // letters and the Using column; Loaded is still false, so nothing is saved back during
        // this.
        LoadSettings();

        // The sorter starts on the date column descending, and the simulated click on the same
        // column flips it, so the list first shows dates ascending. This relies on
        // SubItemColumnId.QsoDate and QsoListColumnId.Date both being 4.
        lvwColumnSorter = new ListViewColumnSorter(SubItemColumnId.QsoDate, SortOrder.Descending);
        LvwQsos.ListViewItemSorter = lvwColumnSorter;
        LvwQsos_ColumnClick(LvwQsos, new ColumnClickEventArgs((int)QsoListColumnId.Date));
        Loaded = true;
        // Written after Loaded is set, because CompleteWordCount returns 0 before that.
        TxtCompleteWords.Text = $"{CompleteWordCount(WordsAcross)+CompleteWordCount(WordsDown)} out of {WordsAcross.Count+WordsDown.Count}";
        RefreshAllClueNumbers();
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Pairs the saved string with AllTextBoxes one character per box. Only 'A' to 'Z' restore a
    /// letter; any other character, including the '\0' SaveSettings writes for an empty box, clears
    /// the box. A shorter string leaves the remaining boxes untouched, and extra characters are
    /// ignored.
    /// </summary>
    private void LoadSettings()
    {
      string answers = Puzzle.SavedAnswers;
      if (!string.IsNullOrEmpty(answers))
      {
        var enumerator = answers.GetEnumerator();
        foreach (var box in AllTextBoxes)
        {
          if (!enumerator.MoveNext())
            return;
          char c = enumerator.Current;
          box.Text = (c >= 'A' && c <= 'Z') ? c.ToString() : string.Empty;
        }
      }

    }
    /// <summary>
    /// Writes one character per box in AllTextBoxes order, '\0' for an empty box, through
    /// Puzzle.SavedAnswers, whose setter saves the settings at once; it runs on every text change
    /// after Load.
    /// </summary>
    private void SaveSettings()
    {
      if (Loaded)
      {
        var answers = new StringBuilder(256);
        foreach (var box in AllTextBoxes)
        {
          char c = (box.Text.Length == 1) ? box.Text[0] : '\0';
          answers.Append(c);
        }
        Puzzle.SavedAnswers = answers.ToString();
      }
    }

    /// <summary>
    /// Redraws the clue label over the sender box, if it has one; the box events below call it
    /// after their own work so the number shows above the box.
    /// </summary>
    private void RefreshClueNumber(object sender)
    {
      var letterTag = LetterBoxTag.ToLetterBoxTag(sender);
      letterTag.Label?.Refresh();
    }

    /// <summary>
    /// Capitalises a-z in place so boxes store capitals, then for A-Z moves focus on in _direction.
    /// At the end of a chain it reverses: typing Right into a box with no Right link goes Left and
    /// flips _direction. With no direction yet it tries Right, Down, Left, Up in that order and
    /// adopts the first that exists; with no link at all focus stays.
    /// </summary>
    private void TxtLetter_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
          e.KeyChar = Char.ToUpper(e.KeyChar);

        if (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
        {
          TextBox next = null;
          var senderTag = LetterBoxTag.ToLetterBoxTag(sender);

          switch (_direction)
          {
            case Direction.Right:
            {
              next = senderTag.Right;
              if (next == null)
              {
                next = senderTag.Left;
                _direction = Direction.Left;
              }
              break;
            }
            case Direction.Left:
            {
              next = senderTag.Left;
              if (next == null)
              {
                next = senderTag.Right;
                _direction = Direction.Right;
              }
              break;
            }
            case Direction.Down:
            {
              next = senderTag.Down;
              if (next == null)
              {
                next = senderTag.Up;
                _direction = Direction.Up;
              }
              break;
            }
            case Direction.Up:
            {
              next = senderTag.Up;
              if (next == null)
              {
                next = senderTag.Down;
                _direction = Direction.Down;
              }
              break;
            }
            case Direction.None:
            {
              if (senderTag.Right != null)
              {
                next = senderTag.Right;
                _direction = Direction.Right;
              }
              else if (senderTag.Down != null)
              {
                next = senderTag.Down;
                _direction = Direction.Down;
              }
              else if (senderTag.Left != null)
              {
                next = senderTag.Left;
                _direction = Direction.Left;
              }
              else if (senderTag.Up != null)
              {
                next = senderTag.Up;
                _direction = Direction.Up;
              }
              break;
            }
          }

          next?.Focus();
        }
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    private void TxtLetter_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Returns at once when Shift or Control is held. Arrow keys move focus along the links, set
    /// _direction and mark the key handled: Right when the caret is at the start or the box holds a
    /// letter, Left only when the caret is at the start, Up and Down always. An arrow with no
    /// neighbour falls through to the filter below.
    /// </summary>
    private void TxtLetter_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if ((e.Modifiers & Keys.Shift) == Keys.Shift) return;
        if ((e.Modifiers & Keys.Control) == Keys.Control) return;

        TextBox current = (TextBox)sender;
        if (CurrentLetterBox != current)
        {
          PreviousLetterBox = CurrentLetterBox;
          CurrentLetterBox  = current;
        }

        TextBox left, right, down, up;
        var tag = LetterBoxTag.ToLetterBoxTag(current);
        right   = tag.Right;
        left    = tag.Left;
        down    = tag.Down;
        up      = tag.Up;

        int pos = ((TextBox)sender).SelectionStart;
        if ((pos == 0 || ((TextBox)sender).Text.Length == 1) && e.KeyCode == Keys.Right)
        {
          // Same word, next character please
          if (right != null)
          {
            right.Focus();
            _direction = Direction.Right;
            e.Handled = true;
            return;
          }
        }
        else if (pos == 0 && e.KeyCode == Keys.Left)
        {
          // Same word, previous character please
          if (left != null)
          {
            left.Focus();
            _direction = Direction.Left;
            e.Handled = true;
            return;
          }
        }
        else if (e.KeyCode == Keys.Up)
        {
          // Same word, previous character please
          if (up != null)
          {
            up.Focus();
            _direction = Direction.Up;
            e.Handled = true;
            return;
          }
        }
        else if (e.KeyCode == Keys.Down)
        {
          // Same word, next character please
          if (down != null)
          {
            down.Focus();
            _direction = Direction.Down;
            e.Handled = true;
            return;
          }
        }

        // Without Shift or Control, any key outside A-Z and the listed editing and caret keys is
        // suppressed, so digits, punctuation and spaces reach neither KeyPress nor the box; an Up
        // or Down arrow with no neighbour is suppressed here too.
        if ((e.KeyData < Keys.A || e.KeyData > Keys.Z) &&
              e.KeyData != Keys.Shift &&
              e.KeyData != Keys.Delete &&
              e.KeyData != Keys.Back &&
              e.KeyData != Keys.Left &&
              e.KeyData != Keys.Right &&
              e.KeyData != Keys.Home &&
              e.KeyData != Keys.End &&
              e.KeyData != Keys.Left)
        {
          e.SuppressKeyPress = true;
          e.Handled = true;
        }
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Selecting the whole text on entry lets the next letter typed replace the existing one, since
    /// MaxLength is 1.
    /// </summary>
    private void TxtLetter_Enter(object sender, EventArgs e)
    {
      try
      {
        TextBox current = (TextBox)sender;
        current.SelectAll();
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }
    private void TxtLetter_Leave(object sender, EventArgs e)
    {
      try
      {
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }
    private void TxtLetter_MouseEnter(object sender, EventArgs e)
    {
      RefreshClueNumber(sender);
    }
    private void TxtLetter_MouseLeave(object sender, EventArgs e)
    {
      RefreshClueNumber(sender);
    }

    /// <summary>
    /// Recomputes all derived state from every box, not only the sender: box colour (white when its
    /// letter is in LettersFromQsos, peach otherwise), letters typed that no QSO supplies, the
    /// Using column with Qso.Used, and the covered-word count; then saves.
    /// </summary>
    private void TxtLetter_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TextBox current = (TextBox)sender;
        string letter = current.Text;
        bool letterExists = (letter.Length == 1 && LettersFromQsos.ContainsKey(current.Text[0]));
        if (letterExists)
        {
          current.BackColor = Color.White;
          foreach (ListViewItem item in LvwQsos.Items)
          {
            Qso q = (Qso)item.Tag;
            if (item.Text == letter)
            {
              item.SubItems[(int)QsoListColumnId.Using].Text = "Yes";
            }
          }
        }
        else
        {
          current.BackColor = Color.PeachPuff;
          foreach (ListViewItem item in LvwQsos.Items)
          {
            Qso q = (Qso)item.Tag;
            if (item.Text == letter)
            {
              item.SubItems[(int)QsoListColumnId.Using].Text = "";
            }
          }
        }
        // Boxes holding T, S and T with letters from QSOs {T} give "S  "; the SortedList keeps
        // each letter once and in order.
        TxtLettersNeeded.Text = string.Empty;
        SortedList<char, char> lettersNeededList = new SortedList<char, char>();
        foreach (var box in AllTextBoxes)
        {
          char letter2 = (box.Text.Length == 1) ? box.Text[0] : '\0';
          if (letter2 != '\0' && !LettersFromQsos.ContainsKey(letter2) && !lettersNeededList.ContainsKey(letter2))
          {
            lettersNeededList.Add(letter2, letter2);
          }
        }
        foreach (var c in lettersNeededList.Keys)
        {
          TxtLettersNeeded.Text += $"{c}  ";
        }
        // The Using column is cleared for every row and rebuilt: a row shows "Yes" when any box
        // holds exactly its chosen text, however many boxes hold it.
        LvwQsos.SuspendLayout();
        foreach (ListViewItem item1 in LvwQsos.Items)
          item1.SubItems[(int)QsoListColumnId.Using].Text = string.Empty;

        foreach (var box in AllTextBoxes)
        {
          if (box.Text.Length > 0)
          {
            foreach (ListViewItem item1 in LvwQsos.Items)
            {
              if (box.Text == item1.Text)
                item1.SubItems[(int)QsoListColumnId.Using].Text = "Yes";
            }
          }
        }
        // Qso.Used is set to match the column, so code holding the Qso objects sees what the list
        // shows.
        foreach (ListViewItem item1 in LvwQsos.Items)
        {
          var qso  = (Qso)item1.Tag;
          var used = (item1.SubItems[(int)QsoListColumnId.Using].Text == "Yes");
          if (qso.Used != used)
            qso.Used = used;
        }
        TxtCompleteWords.Text = $"{CompleteWordCount(WordsAcross)+CompleteWordCount(WordsDown)} out of {WordsAcross.Count+WordsDown.Count}";
        LvwQsos.ResumeLayout();
        SaveSettings();
        RefreshClueNumber(sender);
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Counts words whose every box holds a letter found in LettersFromQsos; it checks QSO
    /// coverage, not whether the answer is right, so a filled four-box word with one letter no QSO
    /// supplies is not counted. Returns 0 until Loaded; once loaded, a null or empty list throws
    /// ArgumentException.
    /// </summary>
    private int CompleteWordCount(List<Word> wordList)
    {
      int answers = 0;
      if (Loaded)
      {
        if (wordList == null || wordList.Count == 0)
          throw new ArgumentException((wordList == null) ? "wordList parameter is null" : "wordList parameter contains 0 elements");
        foreach (var word in wordList)
        {
          bool valid = true;
          foreach (var letter in word.Letters)
          {
            if (letter.Text.Length == 0 || !LettersFromQsos.ContainsKey(letter.Text[0]))
            {
              valid = false;
              break;
            }
          }
          if (valid)
            answers++;
        }
      }
      return answers;
    }

    /// <summary>
    /// Redraws the clue labels whenever this control paints.
    /// </summary>
    private void WordSearchCrosswordAnswers_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        RefreshAllClueNumbers();
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Reads a tab-separated file line by line and builds, for each line, text in the form of one
    /// Boxes row: each field quoted, a "-" field turned into five spaces, and the last comma
    /// swapped for " },". The debug assertion expects every field to be five characters long.
    /// </summary>
    private void Button2_Click(object sender, EventArgs e)
    {
      using (var fh = new System.IO.StreamReader(@"D:\user\Documents\Crossword Puzzle Data.tsv", true))
      {
        var line2 = new StringBuilder();
        while (!fh.EndOfStream)
        {
          var line = fh.ReadLine();
          var bits = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
          line2.Append("new string[] {");
          foreach (var bit in bits)
          {
            var bit2 = (bit == "-")  ? "     " : bit;
            System.Diagnostics.Debug.Assert(bit2.Length == 5);
            line2.Append("\"" + bit2 + "\",");
          }
          line2.Length--;
          line2.Append(" },\r\n");
        }
      }
    }

    /// <summary>
    /// Takes the parent's size only when the parent is taller than the panel's top and the panel is
    /// taller than the list's top offset; the panel and list then get the parent's width. Labels
    /// are redrawn either way.
    /// </summary>
    public void ResizeEnd(Size parentSize)
    {
      try
      {
        int height = parentSize.Height-PnlControls.Top;
        int height2 = PnlControls.Height-LvwQsos.Top;
        if (height > 0 && height2 > 0)
        {
          this.Size  = parentSize;
          this.Width = parentSize.Width;
          PnlControls.Width = parentSize.Width;
          LvwQsos.Width     = parentSize.Width;
        }
        RefreshAllClueNumbers();
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    private void WordSearchCrosswordAnswers_ResizeBegin(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Created in Load; LvwQsos_ColumnClick reads it, so a click before Load would throw and be
    /// shown through Log2Box.
    /// </summary>
    private ListViewColumnSorter lvwColumnSorter;

    /// <summary>
    /// The sorter's names for list columns. Its values must stay in the same order as
    /// QsoListColumnId and the designer's column list, because both turn a ListView column index
    /// into a column by number.
    /// </summary>
    public enum SubItemColumnId
    {
      ChosenLetter,
      Using,
      AvailableLetters,
      QsoCallsign,
      QsoDate,
      QsoTime,
      QsoBand,
    }

    private enum QsoListColumnId
    {
      Chosen,
      Using,
      Available,
      Callsign,
      Date,
      Time,
      Band,
    }

    /// <summary>
    /// Clicking the current sort column flips the order, with None becoming Ascending; another
    /// column starts Ascending.
    /// </summary>
    private void LvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      try
      {
        if (e.Column == lvwColumnSorter.SortColumn)
        {
          // Reverse the current sort direction for this column.
          if (lvwColumnSorter.SortOrder == SortOrder.Ascending)
          {
            lvwColumnSorter.SortOrder = SortOrder.Descending;
          }
          else
          {
            lvwColumnSorter.SortOrder = SortOrder.Ascending;
          }
        }
        else
        {
          // Set the column number that is to be sorted; default to ascending.
          lvwColumnSorter.SortColumn = e.Column;
          lvwColumnSorter.SortOrder = SortOrder.Ascending;
        }

        // Perform the sort with these new sort options.
        LvwQsos.Sort();
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>
    /// Comparer set as ListViewItemSorter. Date compares full StartTime, Time compares only time of
    /// day so QSOs from different days interleave, Band compares Utilities.AdifBandToFrequency
    /// results, and other columns compare displayed text with String.Compare. Ascending returns the
    /// result, Descending its negation, and None 0, treating every pair as equal.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {

      public ListViewColumnSorter(SubItemColumnId sortColumn, SortOrder sortOrder)
      {
        this.SortColumn = (int)sortColumn;
        this.SortOrder = sortOrder;
      }

      /// <summary>
      /// First column with no order, so Compare returns 0 until SortOrder changes.
      /// </summary>
      public ListViewColumnSorter() : this(SubItemColumnId.ChosenLetter, SortOrder.None)
      {

      }

      public int SortColumn { get; set; }
      public SortOrder SortOrder { get; set; }

      public int Compare(object x, object y)
      {
        int compareResult = 0;
        ListViewItem listviewX, listviewY;
        listviewX = (ListViewItem)x;
        listviewY = (ListViewItem)y;

        // Both items must carry a Qso in Tag; Load sets one on every row.
        Qso qsoX = (Qso)listviewX.Tag;
        Qso qsoY = (Qso)listviewY.Tag;

        SubItemColumnId column = (SubItemColumnId)SortColumn;
        switch (column)
        {
          case SubItemColumnId.QsoDate:
          {
            var dateX = qsoX.StartTime;
            var dateY = qsoY.StartTime;
            if (dateX < dateY)
              compareResult = -1;
            else if (dateX > dateY)
              compareResult = 1;
            break;
          }
          case SubItemColumnId.QsoTime:
          {
            var timeX = qsoX.StartTime.TimeOfDay;
            var timeY = qsoY.StartTime.TimeOfDay;
            if (timeX < timeY)
              compareResult = -1;
            else if (timeX > timeY)
              compareResult = 1;
            break;
          }
          case SubItemColumnId.QsoBand:
          {
            var freqX = Utilities.AdifBandToFrequency(qsoX.Band);
            var freqY = Utilities.AdifBandToFrequency(qsoY.Band);
            if (freqX < freqY)
              compareResult = -1;
            else if (freqX > freqY)
              compareResult = 1;
            break;
          }
          default:
          {
            compareResult = String.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            break;
          }
        }

        if (SortOrder == SortOrder.Ascending)
          return compareResult;
        else if (SortOrder == SortOrder.Descending)
          return (-compareResult);
        else
          return 0;
      }
    }

    /// <summary>
    /// Unhooks the handler and forgets whichever window closed, so the next button click builds a
    /// new one.
    /// </summary>
    private void InformationForm_Closed(object sender)
    {
      if (sender == CluesInformationForm)
      {
        CluesInformationForm.FormClosedEvent -= InformationForm_Closed;
        CluesInformationForm = null;
      }
      else if (sender == InstructionsInformationForm)
      {
        InstructionsInformationForm.FormClosedEvent -= InformationForm_Closed;
        InstructionsInformationForm = null;
      }
    }

    /// <summary>
    /// Reuses an open clue window, restoring it to normal if minimised or maximised, and treats a
    /// disposed window like a closed one; otherwise it builds the clue text and opens a new window.
    /// </summary>
    private void BtnShowClues_Click(object sender, EventArgs e)
    {
      try
      {
        if (CluesInformationForm != null && CluesInformationForm.IsDisposed)
          CluesInformationForm = null;
        if (CluesInformationForm != null)
        {
          if (CluesInformationForm.WindowState != FormWindowState.Normal)
            CluesInformationForm.WindowState = FormWindowState.Normal;
          CluesInformationForm.BringToFront();

        }
        else
        {
          var text = new StringBuilder(8192);
          bool messageSent = false;
          text.AppendLine("Across\r\n");
          // Across keys start with 'A' and sort before 'D' keys, so the "Down" heading is inserted
          // once, before the first down clue. Key "A05" gives int.Parse("05") = 5 and the line "5.
          // " followed by the clue.
          foreach (var clue in Puzzle.ClueTexts.Keys)
          {
            if (!messageSent && clue[0] == 'D')
            {
              text.AppendLine("\r\nDown\r\n");
              messageSent = true;
            }
            text.AppendLine($"{int.Parse(clue.Substring(1, 2))}. {Puzzle.ClueTexts[clue]}");
          }
          CluesInformationForm = new WordSearchCrosswordInformation(WordSearchCrosswordInformation.InformationType.CrosswordClues)
          {
            Heading = "Crossword Clues", Information = text.ToString(),
          };
          CluesInformationForm.FormClosedEvent += InformationForm_Closed;
          CluesInformationForm.Show();
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>
    /// Same reuse-or-create pattern as the clue window, with fixed instruction text.
    /// </summary>
    private void BtnShowInstructions_Click(object sender, EventArgs e)
    {
      try
      {
        if (InstructionsInformationForm != null && InstructionsInformationForm.IsDisposed)
          InstructionsInformationForm = null;
        if (InstructionsInformationForm != null)
        {
          if (InstructionsInformationForm.WindowState != FormWindowState.Normal)
            InstructionsInformationForm.WindowState = FormWindowState.Normal;
          InstructionsInformationForm.BringToFront();
        }
        else
        {
          InstructionsInformationForm = new WordSearchCrosswordInformation(WordSearchCrosswordInformation.InformationType.CrosswordInstructions)
          {
            Heading = "Crossword Instructions", Information = "Type in the answers to the clues and, for each letter in your answers\r\n" +
"(no matter how many times it appears), find a QSO with a callsign\r\n" +
"containing the letter.  E.g. a QSO with Q0ABC can be used for one letter:\r\n" +
"A, B, or C.\r\n" +
"\r\n" +
"For example, to specify the letter B from a QSO with Q0ABC, add this to your\r\n" +
"logbook's \"Comment\" (or similar) field:\r\n" +
"    WSC  B\r\n" +
"\r\n" +
"You can view the clues using the \"Clues...\" button or view them and the\r\n" +
"crossword in the March Key Note or April BrassPounder.\r\n" +
"\r\n" +
"Use the Report window (\"Step 1 of 3\") to show and help fix any issues with\r\n" +
"the QSOs such as specifying the same letter in callsigns from two different\r\n" +
"QSOs.\r\n" +
"\r\n" +
"Note that the results will be based on the number of correct answers and the\r\n" +
"date & time of your final qualifying QSO, so aim to use QSOs as near to the\r\n" +
"activity's start date as you can.",
          };
          InstructionsInformationForm.FormClosedEvent += InformationForm_Closed;
          InstructionsInformationForm.Show();
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>
    /// Latest StartTime among claimed QSOs, refreshed by each ClaimedQsoList call;
    /// DateTime.MinValue when none is claimed.
    /// </summary>
    private DateTime _lastQsoStartTime = DateTime.MinValue;
    /// <summary>
    /// Runs ClaimedQsoList only for its side effect on _lastQsoStartTime.
    /// </summary>
    public DateTime LastQsoStartTime
    {
      get
      {
        ClaimedQsoList();
        return _lastQsoStartTime;
      }
    }

    /// <summary>
    /// Keeps the first QSO in QsoList order for each distinct first chosen character, skipping
    /// empty Chosen, and tracks the latest StartTime of those kept. QSOs choosing B at 10:00, C at
    /// 09:00 and B at 11:00 give the first two, with latest 10:00. It reads QsoList, not the grid,
    /// so a claimed letter need not appear in any box.
    /// </summary>
    public List<WordSearchCrosswordAnswers.Qso> ClaimedQsoList()
    {
      Dictionary<char, char> lettersNeededList  = new Dictionary<char, char>(26);
      List<WordSearchCrosswordAnswers.Qso> list = new List<Qso>(this.QsoList.Count);
      _lastQsoStartTime = DateTime.MinValue;
      foreach (var box in this.QsoList)
      {
        if (box.Chosen.Length > 0 && !lettersNeededList.ContainsKey(box.Chosen[0]))
        {
          list.Add(box);
          lettersNeededList.Add(box.Chosen[0], box.Chosen[0]);
          if (box.StartTime > _lastQsoStartTime)
            _lastQsoStartTime = box.StartTime;
        }
      }
      return list;
    }

    /// <summary>
    /// Ctrl+A selects every row and Ctrl+C copies the selected rows, each handing focus back to the
    /// list.
    /// </summary>
    private void LvwQsos_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        var lvw = sender as ListView;
        if (e.Control)
        {
          if (e.KeyCode == Keys.A)
          {
            this.SelectAllLvwQsos(lvw);
            lvw.Focus();
          }
          else if (e.KeyCode == Keys.C)
          {
            this.CopyLvwQsosToClipboard(lvw);
            lvw.Focus();
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>
    /// Builds tab-separated text: a header of column titles, then each selected row in displayed
    /// order. Date and time are regenerated from StartTime as yyyy-MM-dd and HH:mm:ss, through
    /// ToLocalTime unless Utilities.DisplayUtc is set. The wait cursor is reset in finally, while
    /// exceptions go to the caller.
    /// </summary>
    private void CopyLvwQsosToClipboard(ListView listView)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        var csv = new StringBuilder(listView.SelectedItems.Count*256);
        bool displayUtc = Utilities.DisplayUtc;
        bool first = true;
        int column = 0;
        foreach (ColumnHeader c in listView.Columns)
        {
          if (first == false)
            csv.Append('\t');
          else
            first = false;
          csv.Append(c.Text);
        }
        csv.Append("\r\n");
        foreach (ListViewItem item in listView.Items)
        {
          if (item.Selected)
          {
            column = 0;
            first = true;
            var qso = (Qso)item.Tag;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
              if (first == false)
                csv.Append('\t');
              else
                first = false;
              var header = listView.Columns[column].Text;
              string text;
              // The subitem's position is cast to QsoListColumnId, which holds because Load adds
              // subitems in that enum's order.
              switch ((QsoListColumnId)column)
              {
                case QsoListColumnId.Date:
                {
                  text = (displayUtc) ? qso.StartTime.ToString(@"yyyy\-MM\-dd") : qso.StartTime.ToLocalTime().ToString(@"yyyy\-MM\-dd");
                  break;
                }
                case QsoListColumnId.Time:
                {
                  text = (displayUtc) ? qso.StartTime.ToString(@"HH\:mm\:ss") : qso.StartTime.ToLocalTime().ToString(@"HH\:mm\:ss");
                  break;
                }
                default:
                {
                  text = subItem.Text;
                  break;
                }
              }
              // Tabs and line breaks are stripped from each cell so a cell cannot split a column
              // or a row.
              csv.Append(text.Replace("\t", "").Replace("\r", "").Replace("\n", ""));
              column++;
            }
            csv.Append("\r\n");
          }
        }
        Clipboard.Clear();
        // Copies the text so it stays on the clipboard after exit, retrying twice at 100 ms
        // intervals if the clipboard is busy.
        Clipboard.SetDataObject(csv.ToString(), true, 2, 100);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// BeginUpdate and EndUpdate batch the repaint while every row is selected.
    /// </summary>
    private void SelectAllLvwQsos(ListView listView)
    {
      listView.BeginUpdate();
      foreach (ListViewItem item in listView.Items)
      {
        if (item.Selected == false)
          item.Selected = true;
      }
      listView.EndUpdate();
    }

    /// <summary>
    /// The Copy item ends up enabled whenever one or more rows are selected.
    /// </summary>
    private void CmsLvwQsos_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        TsmiLvwQsosCopy.Enabled = (LvwQsos.SelectedItems.Count == 1);
        TsmiLvwQsosCopy.Enabled = (LvwQsos.SelectedItems.Count > 0);
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void WordSearchCrosswordAnswers_Resize(object sender, EventArgs e)
    {
    }

    private void TsmiLvwQsosCopy_Click(object sender, EventArgs e)
    {
      try
      {
        this.CopyLvwQsosToClipboard(LvwQsos);
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void TsmiLvwQsosSelectAll_Click(object sender, EventArgs e)
    {
      try
      {
        this.SelectAllLvwQsos(LvwQsos);
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// components holds the tooltip and context menu, so disposing it releases them with this
    /// control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the list's columns are added in the order both column enums index, the
    /// controls panel holds the list and summary boxes, and button2 stays hidden and out of the tab
    /// order.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.button2 = new System.Windows.Forms.Button();
      this.CmsLvwQsos = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.TsmiLvwQsosCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiLvwQsosSelectAll = new System.Windows.Forms.ToolStripMenuItem();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.PnlControls = new System.Windows.Forms.Panel();
      this.BtnShowInstructions = new System.Windows.Forms.Button();
      this.BtnShowClues = new System.Windows.Forms.Button();
      this.LblCompleteWords = new System.Windows.Forms.Label();
      this.TxtCompleteWords = new System.Windows.Forms.TextBox();
      this.LvwQsos = new System.Windows.Forms.ListView();
      this.chChosenLetter = new System.Windows.Forms.ColumnHeader();
      this.chUsing = new System.Windows.Forms.ColumnHeader();
      this.chAvailableLetters = new System.Windows.Forms.ColumnHeader();
      this.chQsoCallsign = new System.Windows.Forms.ColumnHeader();
      this.chQsoDate = new System.Windows.Forms.ColumnHeader();
      this.chQsoTime = new System.Windows.Forms.ColumnHeader();
      this.chQsoBand = new System.Windows.Forms.ColumnHeader();
      this.LblLettersNeeded = new System.Windows.Forms.Label();
      this.TxtLettersNeeded = new System.Windows.Forms.TextBox();
      this.LblLettersFromQsos = new System.Windows.Forms.Label();
      this.TxtLettersFromQsos = new System.Windows.Forms.TextBox();
      this.CmsLvwQsos.SuspendLayout();
      this.PnlControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // button2
      // 
      this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button2.Location = new System.Drawing.Point(432, 321);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(75, 23);
      this.button2.TabIndex = 99;
      this.button2.TabStop = false;
      this.button2.Text = "button1";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Visible = false;
      this.button2.Click += new System.EventHandler(this.Button2_Click);
      // 
      // CmsLvwQsos
      // 
      this.CmsLvwQsos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiLvwQsosCopy,
            this.TsmiLvwQsosSelectAll});
      this.CmsLvwQsos.Name = "cmsLvwQsos";
      this.CmsLvwQsos.Size = new System.Drawing.Size(165, 48);
      this.CmsLvwQsos.Opening += new System.ComponentModel.CancelEventHandler(this.CmsLvwQsos_Opening);
      // 
      // TsmiLvwQsosCopy
      // 
      this.TsmiLvwQsosCopy.Name = "TsmiLvwQsosCopy";
      this.TsmiLvwQsosCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.TsmiLvwQsosCopy.Size = new System.Drawing.Size(164, 22);
      this.TsmiLvwQsosCopy.Text = "Copy";
      this.TsmiLvwQsosCopy.Click += new System.EventHandler(this.TsmiLvwQsosCopy_Click);
      // 
      // TsmiLvwQsosSelectAll
      // 
      this.TsmiLvwQsosSelectAll.Name = "TsmiLvwQsosSelectAll";
      this.TsmiLvwQsosSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
      this.TsmiLvwQsosSelectAll.Size = new System.Drawing.Size(164, 22);
      this.TsmiLvwQsosSelectAll.Text = "Select All";
      this.TsmiLvwQsosSelectAll.Click += new System.EventHandler(this.TsmiLvwQsosSelectAll_Click);
      // 
      // PnlControls
      // 
      this.PnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.PnlControls.Controls.Add(this.BtnShowInstructions);
      this.PnlControls.Controls.Add(this.BtnShowClues);
      this.PnlControls.Controls.Add(this.LblCompleteWords);
      this.PnlControls.Controls.Add(this.TxtCompleteWords);
      this.PnlControls.Controls.Add(this.LvwQsos);
      this.PnlControls.Controls.Add(this.LblLettersNeeded);
      this.PnlControls.Controls.Add(this.TxtLettersNeeded);
      this.PnlControls.Controls.Add(this.LblLettersFromQsos);
      this.PnlControls.Controls.Add(this.TxtLettersFromQsos);
      this.PnlControls.Location = new System.Drawing.Point(0, 407);
      this.PnlControls.Name = "PnlControls";
      this.PnlControls.Size = new System.Drawing.Size(522, 252);
      this.PnlControls.TabIndex = 0;
      // 
      // BtnShowInstructions
      // 
      this.BtnShowInstructions.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.BtnShowInstructions.Location = new System.Drawing.Point(284, 3);
      this.BtnShowInstructions.Name = "BtnShowInstructions";
      this.BtnShowInstructions.Size = new System.Drawing.Size(75, 23);
      this.BtnShowInstructions.TabIndex = 3;
      this.BtnShowInstructions.Text = "Instructions...";
      this.BtnShowInstructions.UseVisualStyleBackColor = true;
      this.BtnShowInstructions.Click += new System.EventHandler(this.BtnShowInstructions_Click);
      // 
      // BtnShowClues
      // 
      this.BtnShowClues.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.BtnShowClues.Location = new System.Drawing.Point(196, 3);
      this.BtnShowClues.Name = "BtnShowClues";
      this.BtnShowClues.Size = new System.Drawing.Size(75, 23);
      this.BtnShowClues.TabIndex = 2;
      this.BtnShowClues.Text = "Clues...";
      this.BtnShowClues.UseVisualStyleBackColor = true;
      this.BtnShowClues.Click += new System.EventHandler(this.BtnShowClues_Click);
      // 
      // LblCompleteWords
      // 
      this.LblCompleteWords.AutoSize = true;
      this.LblCompleteWords.Location = new System.Drawing.Point(3, 8);
      this.LblCompleteWords.Name = "LblCompleteWords";
      this.LblCompleteWords.Size = new System.Drawing.Size(88, 13);
      this.LblCompleteWords.TabIndex = 0;
      this.LblCompleteWords.Text = "Complete Words:";
      // 
      // TxtCompleteWords
      // 
      this.TxtCompleteWords.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TxtCompleteWords.Location = new System.Drawing.Point(110, 8);
      this.TxtCompleteWords.Name = "TxtCompleteWords";
      this.TxtCompleteWords.ReadOnly = true;
      this.TxtCompleteWords.Size = new System.Drawing.Size(71, 13);
      this.TxtCompleteWords.TabIndex = 1;
      this.TxtCompleteWords.TabStop = false;
      // 
      // LvwQsos
      // 
      this.LvwQsos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.LvwQsos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chChosenLetter,
            this.chUsing,
            this.chAvailableLetters,
            this.chQsoCallsign,
            this.chQsoDate,
            this.chQsoTime,
            this.chQsoBand});
      this.LvwQsos.ContextMenuStrip = this.CmsLvwQsos;
      this.LvwQsos.FullRowSelect = true;
      this.LvwQsos.HideSelection = false;
      this.LvwQsos.Location = new System.Drawing.Point(0, 75);
      this.LvwQsos.Name = "LvwQsos";
      this.LvwQsos.ShowItemToolTips = true;
      this.LvwQsos.Size = new System.Drawing.Size(522, 175);
      this.LvwQsos.TabIndex = 8;
      this.LvwQsos.UseCompatibleStateImageBehavior = false;
      this.LvwQsos.View = System.Windows.Forms.View.Details;
      this.LvwQsos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwQsos_ColumnClick);
      // 
      // chChosenLetter
      // 
      this.chChosenLetter.Text = "Chosen";
      this.chChosenLetter.Width = 50;
      // 
      // chUsing
      // 
      this.chUsing.Text = "Using";
      this.chUsing.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chUsing.Width = 40;
      // 
      // chAvailableLetters
      // 
      this.chAvailableLetters.Text = "Available";
      // 
      // chQsoCallsign
      // 
      this.chQsoCallsign.Text = "Callsign";
      this.chQsoCallsign.Width = 100;
      // 
      // chQsoDate
      // 
      this.chQsoDate.Text = "Date";
      this.chQsoDate.Width = 90;
      // 
      // chQsoTime
      // 
      this.chQsoTime.Text = "Time";
      // 
      // chQsoBand
      // 
      this.chQsoBand.Text = "Band";
      this.chQsoBand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chQsoBand.Width = 50;
      // 
      // LblLettersNeeded
      // 
      this.LblLettersNeeded.AutoSize = true;
      this.LblLettersNeeded.Location = new System.Drawing.Point(3, 30);
      this.LblLettersNeeded.Name = "LblLettersNeeded";
      this.LblLettersNeeded.Size = new System.Drawing.Size(81, 13);
      this.LblLettersNeeded.TabIndex = 4;
      this.LblLettersNeeded.Text = "Letters needed:";
      // 
      // TxtLettersNeeded
      // 
      this.TxtLettersNeeded.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TxtLettersNeeded.Location = new System.Drawing.Point(110, 30);
      this.TxtLettersNeeded.Name = "TxtLettersNeeded";
      this.TxtLettersNeeded.ReadOnly = true;
      this.TxtLettersNeeded.Size = new System.Drawing.Size(397, 13);
      this.TxtLettersNeeded.TabIndex = 5;
      this.TxtLettersNeeded.TabStop = false;
      // 
      // LblLettersFromQsos
      // 
      this.LblLettersFromQsos.AutoSize = true;
      this.LblLettersFromQsos.Location = new System.Drawing.Point(3, 51);
      this.LblLettersFromQsos.Name = "LblLettersFromQsos";
      this.LblLettersFromQsos.Size = new System.Drawing.Size(96, 13);
      this.LblLettersFromQsos.TabIndex = 6;
      this.LblLettersFromQsos.Text = "Letters from QSOs:";
      // 
      // TxtLettersFromQsos
      // 
      this.TxtLettersFromQsos.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TxtLettersFromQsos.Location = new System.Drawing.Point(110, 51);
      this.TxtLettersFromQsos.Name = "TxtLettersFromQsos";
      this.TxtLettersFromQsos.ReadOnly = true;
      this.TxtLettersFromQsos.Size = new System.Drawing.Size(397, 13);
      this.TxtLettersFromQsos.TabIndex = 7;
      this.TxtLettersFromQsos.TabStop = false;
      // 
      // WordSearchCrosswordAnswers
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.PnlControls);
      this.Controls.Add(this.button2);
      this.Name = "WordSearchCrosswordAnswers";
      this.Size = new System.Drawing.Size(521, 659);
      this.Load += new System.EventHandler(this.WordSearchCrosswordAnswers_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.WordSearchCrosswordAnswers_Paint);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtLetter_KeyPress);
      this.Resize += new System.EventHandler(this.WordSearchCrosswordAnswers_Resize);
      this.CmsLvwQsos.ResumeLayout(false);
      this.PnlControls.ResumeLayout(false);
      this.PnlControls.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.ContextMenuStrip CmsLvwQsos;
    private System.Windows.Forms.ToolStripMenuItem TsmiLvwQsosCopy;
    private System.Windows.Forms.ToolStripMenuItem TsmiLvwQsosSelectAll;
    private System.Windows.Forms.Panel PnlControls;
    private System.Windows.Forms.Button BtnShowInstructions;
    private System.Windows.Forms.Button BtnShowClues;
    private System.Windows.Forms.Label LblCompleteWords;
    private System.Windows.Forms.TextBox TxtCompleteWords;
    private System.Windows.Forms.ListView LvwQsos;
    private System.Windows.Forms.ColumnHeader chChosenLetter;
    private System.Windows.Forms.ColumnHeader chUsing;
    private System.Windows.Forms.ColumnHeader chAvailableLetters;
    private System.Windows.Forms.ColumnHeader chQsoCallsign;
    private System.Windows.Forms.ColumnHeader chQsoDate;
    private System.Windows.Forms.ColumnHeader chQsoTime;
    internal System.Windows.Forms.ColumnHeader chQsoBand;
    private System.Windows.Forms.Label LblLettersNeeded;
    private System.Windows.Forms.TextBox TxtLettersNeeded;
    private System.Windows.Forms.Label LblLettersFromQsos;
    private System.Windows.Forms.TextBox TxtLettersFromQsos;

    /// <summary>
    /// Fixed data per PuzzleId: clue texts keyed by direction letter and two-digit number, the grid
    /// of cell strings Load reads, the box origin and an optional panel position. SavedAnswers
    /// routes each puzzle to its own settings string.
    /// </summary>
    internal class WordSearchPuzzle
    {
      private readonly FistsActivitySubmitEntrySettings Settings = FistsActivitySubmitEntrySettings.Default;
      /// <summary>
      /// Each Id maps to its own settings string; the setter saves settings immediately, and any
      /// other Id throws ArgumentException both ways.
      /// </summary>
      internal string SavedAnswers
      {
        get
        {
          string answers;
          switch (Id)
          {
            case PuzzleId.Live2025:
              answers = this.Settings.FistsWordSearchCrosswordLetters_0;
              break;
            case PuzzleId.Test2025:
              answers = this.Settings.FistsWordSearchCrosswordLetters_1;
              break;
            default:
              throw new ArgumentException($"Unexpected puzzleId value: {Id}");
          }
          return answers;
        }
        set
        {
          switch (Id)
          {
            case PuzzleId.Live2025:
              this.Settings.FistsWordSearchCrosswordLetters_0 = value;
              break;
            case PuzzleId.Test2025:
              this.Settings.FistsWordSearchCrosswordLetters_1 = value;
              break;
            default:
              throw new ArgumentException($"Unexpected puzzleId value: {Id}");
          }
          this.Settings.Save();
        }
      }

      internal enum PuzzleId { Live2025, Test2025 }
      internal WordSearchCrosswordAnswers.WordSearchPuzzle.PuzzleId Id;
      private WordSearchPuzzle() : base() { }
      /// <summary>
      /// Fills the data for the given puzzle and throws for any other Id. Fields a case leaves
      /// unset keep their initialisers: Live2025 keeps top 5 and an empty PanelLocation, Test2025
      /// keeps left and top at 5.
      /// </summary>
      internal WordSearchPuzzle(WordSearchCrosswordAnswers.WordSearchPuzzle.PuzzleId puzzleId)
      {
        Id = puzzleId;
        switch (puzzleId)
        {
          case PuzzleId.Live2025:
          {
            FormSize              = new Size(580, 650);
            LetterBoxStartLeft    = 43;
            // These keys must match the numbers Load assigns by counting word-starting cells, or
            // Load throws on lookup.
            ClueTexts = new SortedList<string, string>(32)
            {
              {"A05", "Without these tiny fellows we don\'t communicate"},
              {"A07", "The first SSB rig in the UK"},
              {"A08", "Ships had them, so do many amateurs. Aerials need them, maybe they tilt"},
              {"A09", "Oddly for wireless we use a lot of this"},
              {"A11", "Australian kits? No, British, so hop to it"},
              {"A12", "Aerial with no middle"},
              {"A13", "Probably the best CW club in the world"},
              {"A14", "Type of key that does what it says if used badly"},

              {"D01", "Nine is insufficient, but eleven shortened technicians is too many"},
              {"D02", "Kenwood\'s name came in threes in the 80s"},
              {"D03", "Club activities newsletter"},
              {"D04", "Wear these if you need better ears"},
              {"D06", "Lewis acted a professional in the 70s, Arthur made a radio"},
              {"D08", "An inventor and a modulation type"},
              {"D09", "Measure of power, pardon?"},
              {"D10", "Many use one of these to save their wrists"},
              {"D15", "A thousand Watts, or a radio maker"},
            };
            // Each row is walked by its own length, so rows could differ in width; every cell
            // needs at least four characters for Load's indexing, and an all-space cell stays
            // empty.
            Boxes = new string[][]
            {
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "  D0T", "     ", "  D1T", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   0E", "     ", "   1R", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "  D2K", "     ", "  D3H", "     ", "   0N", "     ", "   1I", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "A0 2E", " 0  L", " 0 3E", " 0  C", " 0 0T", " 0  R", " 0 1O", " 0  N", " 0  S", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "  D4C", "     ", "   2Y", "     ", "   3A", "     ", "   0E", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   4O", "     ", "   2N", "     ", "   3D", "     ", "   0C", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   4L", "     ", "   2O", "     ", "   3P", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   4L", "     ", "   2T", "     ", "   3H", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "A1  V", " 1 4I", " 1  C", " 1 2E", " 1  R", " 1 3O", " 1  Y", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   4N", "     ", "     ", "     ", "   3N", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "A2D5M", " 2  A", " 2 4S", " 2  T", "     ", "     ", "   3E", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   5O", "     ", "     ", "     ", "     ", "     ", "   3S", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "A3D6W", " 3  I", " 3 5R", " 3  E", "     ", "     ", "     ", "  D7P", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"A4  K", " 4  A", " 4  N", " 4  G", " 4 6A", "     ", "   5S", "     ", "     ", "     ", "     ", "   7A", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "   6T", "     ", "A5 5E", " 5  N", " 5  D", " 5  F", " 5  E", " 5 7D", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "A6  F", " 6  I", " 6  S", " 6 6T", " 6  S", "     ", "     ", "     ", "     ", "     ", "   7D", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   7L", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "A7  B", " 7  U", " 7  G", " 7D8K", " 7 7E", " 7  Y", "     ", "     ", "     ", "     ", "     ", "     ", },
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   8W", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", },
            };
            break;
          }
          case PuzzleId.Test2025:
          {
            FormSize              = new Size(580, 750);
            PanelLocation         = new Point(0, 450); 
            ClueTexts = new SortedList<string, string>(32)
            {
              {"A02", "May have been the real inventor of the code"}, {"A05", "Shortened number"},
              {"A07", "Current name came from Andre-Marie"}, {"A08", "Airship and aerial"},
              {"A12", "Momentum and no mass but carries the message"},
              {"A13", "A base for components that sounds like a dance step"},
              {"A14", "Sounds speedy despite being the longer code element"},
              {"A15", "Thermionic component with three grids"}, {"A17", "Half a train attendant?"},
              {"A18", "Term for a shorthand signal"}, {"A19", "Sometimes referred to as common or earth"},
              {"D01", "Early types used galena"},
              {"D03", "A component name once used to name a receiver type"},
              {"D04", "Closed loop of components"}, {"D06", "Transmission of messages using symbolic codes"},
              {"D09", "The final stage of transmission"}, {"D10", "Opposition to electron flow"},
              {"D11", "Type of operation when not fixed"}, {"D16", "Transistor with a medical condition?"},
            };
            Boxes = new string[][]
            {
              new string[]{"     ", "     ", "  D0D", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"A0  V", " 0  A", " 0 0I", " 0  L", "     ", "     ", "     ", "     ", "  D1T", "     ", "     ", "     ", "  D2C", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "   0O", "     ", "A1  C", " 1  U", " 1D3T", "     ", "   1R", "     ", "     ", "     ", "   2I", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "   0D", "     ", "     ", "     ", "   3E", "     ", "A2 1A", " 2  M", " 2  P", " 2  E", " 2 2R", " 2  E", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "A3  Z", " 3 0E", " 3D4P", " 3  P", " 3  E", " 3 3L", " 3  I", " 3 1N", "     ", "     ", "     ", "   2C", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "   4A", "     ", "     ", "   3E", "     ", "   1S", "     ", "     ", "     ", "   2U", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   3G", "     ", "   1I", "     ", "     ", "     ", "   2I", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   3R", "     ", "   1S", "     ", "     ", "     ", "   2T", "     ", "     ", "     ", "     ", "     ", "  D5R", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   3A", "     ", "   1T", "     ", "  D6P", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   5E", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "A4 3P", " 4  H", " 4 1O", " 4  T", " 4 6O", " 4  N", "     ", "     ", "     ", "A5  C", " 5  H", " 5  A", " 5 5S", " 5  S", " 5  I", " 5  S"},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   3H", "     ", "   1R", "     ", "   6R", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   5I", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "   3Y", "     ", "     ", "     ", "   6T", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   5S", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "A6  D", " 6 6A", " 6  S", " 6  H", "     ", "     ", "A7  P", " 7  E", " 7  N", " 7 5T", " 7  O", " 7  D", " 7  E"},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   6B", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   5A", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   6L", "     ", "  D7B", "     ", "     ", "     ", "     ", "     ", "   5N", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "A8  S", " 8 6E", " 8  M", " 8 7I", " 8  C", " 8  O", " 8  N", " 8  D", " 8  U", " 8 5C", " 8  T", " 8  O", " 8  R"},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   7P", "     ", "     ", "     ", "     ", "     ", "   5E", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "A9  P", " 9  R", " 9 7O", " 9  S", " 9  I", " 9  G", " 9  N", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   7L", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "   7A", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     "},
              new string[]{"     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "     ", "AA  G", " A 7R", " A  O", " A  U", " A  N", " A  D", "     ", "     ", "     ", "     ", "     "},
            };
            break;
          }
          default:
            throw new ArgumentException($"Unexpected puzzleId value: {puzzleId}");
        }
      }
      internal Size FormSize        = Size.Empty;
      internal Point PanelLocation  = Point.Empty;

      /// <summary>
      /// Pixel origin of the top-left cell; Load adds 25 per column and 21 per row.
      /// </summary>
      internal int LetterBoxStartLeft = 5;
      internal int LetterBoxStartTop  = 5;
      internal SortedList<string, string> ClueTexts;
      internal string[][] Boxes;
    }
  }
}
