/*
 * Binds gestures at screen points to keyboard or gamepad keys and stores each binding as a line in
 * a per-package text file. A right press on the overlay stores a point in the static x and y,
 * scaled from MW's screen geometry into 0-2048 and turned to match its rotation, then pops up the
 * gesture menu. Opening rereads the file whenever a gesture or key category opens, moves the three
 * shared category items under that gesture and checks keys already saved. A key click then calls
 * writeToPackageFile or removeFromPackageFile, which both rebuild the whole file. The right press
 * therefore has to come first, or whatever x and y already hold, 0 at start, is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using Clipboard = System.Windows.Clipboard;

using Point = System.Drawing.Point;

using System.Drawing;
using Application = System.Windows.Application;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// A borderless, maximized overlay at 30% opacity. A right click converts the cursor position
    /// to the 0-2048 space and opens the gesture menu. Picking an unchecked key under a gesture
    /// adds a line to the package's text file, and picking a checked key removes one. A double
    /// click closes the overlay and shows the main window again.
    /// </summary>
    public class InputMapperWindow : Form
    {
        /// <summary>
        /// These are static, so every InputMapperWindow shares the last right-click position, held
        /// in the 0-2048 space after rotation. Only a right click sets them, and the menu handlers
        /// write whatever they hold.
        /// </summary>
        private static int x;
        private static int y;
        /// <summary>
        /// Supplies the _duos_* offsets, sizes and rotation that each right press reads, and is
        /// shown again by mouse_DClick; the constructor stores it and nothing here replaces it.
        /// </summary>
        private MainWindow MW;


        //------ Methods ------ 
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Any other button passes its arguments to subscribers as received.
            if (e.Button == MouseButtons.Right)
            {
                // Right clicks reach MouseClick subscribers with null arguments. The mapping logic
                // hangs off MouseDown, which this override does not touch.
                e = null;
            }

            // base.OnMouseClick raises MouseClick, so subscribers still hear about right clicks,
            // only without a position or button.
            base.OnMouseClick(e);
        }


        //--------------------
        // Property InstanceRef
        //--------------------
        private Form m_InstanceRef;
        /// <summary>
        /// Get and set pass m_InstanceRef through as is, null included.
        /// </summary>
        public Form InstanceRef
        {
            get { return m_InstanceRef; }
            set { m_InstanceRef = value; }
        }


        /// <summary>
        /// Screen pixels of the last left or right press. Unlike the static x and y, it is per
        /// instance and public, and it is never scaled or rotated.
        /// </summary>
        public Point ClickPoint = new Point();
        /// <summary>
        /// InitializeComponent runs first so the menu items and their Opening and Click wiring
        /// exist before any mouse handler is attached.
        /// </summary>
        public InputMapperWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            // MW is set once here and read by both mouse handlers on each event.
            MW = mainWindow;
            // MouseDown, not MouseClick, carries both buttons; see OnMouseClick. mainWindow must
            // not be null, because both handlers dereference MW.
            MouseDown += new MouseEventHandler(mouse_Click);
            // mouse_DClick does not look at e.Button, so a double click with any button ends the
            // session.
            MouseDoubleClick += new MouseEventHandler(mouse_DClick);
        }

        /// <summary>
        /// Shows MW, closes this window, then sends the "packageName,appName" pair with the closing
        /// event name.
        /// </summary>
        private void mouse_DClick(object sender, MouseEventArgs e)
        {
            MW.Show();
            this.Close();
            // The payload is built after Close from the static PackageNameEvents fields; for
            // example, packageName "pkg" and appName "Game" give "pkg,Game".
            PackageNameEvents.inputMapperToolClosed((PackageNameEvents.packageName + "," + PackageNameEvents.appName), "com.ami.game.tool_closed");
        }
        /// <summary>
        /// Runs on every MouseDown; a middle or extra button falls through both branches and
        /// changes nothing.
        /// </summary>
        private void mouse_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Left clicks record ClickPoint but leave x and y alone, so only a right click
                // decides where a mapping lands.
                ClickPoint = new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Show(Point) takes screen coordinates, while e.X and e.Y are client coordinates.
                // The two agree while this borderless, maximized form's client area starts at the
                // screen origin.
                contextMenuStrip.Show(new System.Drawing.Point(e.X, e.Y));
                // These follow Show so the strip is visible, above this window and focused; the
                // point below is only computed after the menu has appeared.
                contextMenuStrip.Visible = true;
                contextMenuStrip.BringToFront();
                contextMenuStrip.Focus();
                contextMenuStrip.Refresh();
                // MousePosition gives screen pixels, read when the handler runs rather than taken
                // from e.
                ClickPoint = new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
                // Scales screen pixels to a 0-2048 range. With offsets summing to 100, _duos_width
                // 1024 and a cursor X of 612, the result is (612 - 100) * 2048 / 1024 = 1024.
                // Multiplying before dividing keeps precision. Integer division truncates toward
                // zero, so with a width above 2048 a click one pixel left of the screen gives
                // -2048 / width = 0 and still passes the range test.
                x = (ClickPoint.X - (MW._duos_left + MW._duos_window_left))*2048 / MW._duos_width;
                // Applies the same scaling to y, with the scroll offset also subtracted from the
                // top edge. A zero _duos_width or _duos_height throws DivideByZeroException.
                y = (ClickPoint.Y - (MW._duos_top + MW._duos_window_top + MW._duos_scroll_height_off)) *2048 / MW._duos_height;

                // Turns the point into the screen's own orientation. For 90, (x,y) becomes
                // (2048-y, x), so (500,300) becomes (1748,500). For 180 it becomes (2048-x,
                // 2048-y), giving (1548,1748). For 270 it becomes (y, 2048-x), giving (300,1548).
                // Any other value, 0 included, leaves the point as it is. Each case keeps a point
                // that started in 0-2048 inside 0-2048.
                switch (MW._duos_opengl_rotation)
                {
                    case 90:
                        // temp keeps the old x, since x takes y's value first.
                        int temp = x;
                        x = y;
                        y = temp;
                        x = 2048 - x;
                        break;

                    case 180:
                        x = (2048 - x);
                        y = (2048 - y);
                        break;

                    case 270:
                        // The same swap as for 90, with the mirror applied to the new y instead of
                        // the new x.
                        int temp1 = x;
                        x = y;
                        y = temp1;
                        y = 2048 - y;
                        break;

                    default:
                        break;
                }
                // Both bounds are inclusive, so 0 and 2048 pass.
                if (x < 0 || x > 2048 || y < 0 || y > 2048)
                {
                    // The menu is already open by now, so it is closed before the message box; x
                    // and y keep the values just computed until the next right press.
                    contextMenuStrip.Close();
                    System.Windows.Forms.MessageBox.Show("You can not capture this area");
                    return;
                }
                
            }
        }
        /// <summary>
        /// Callers pass entry with NewLine already on its end. section is "Keyboard" or "Gamepad"
        /// from the click handlers, and the header text is built from it with brackets.
        /// </summary>
        private void writeToPackageFile(String section,String entry)
        {
            // Each package has one file, %USERPROFILE%\.DuOS\<packageName>.txt, holding [Keyboard]
            // and [Gamepad] sections. A missing file is treated as empty.
            string filename = Environment.GetEnvironmentVariable("USERPROFILE") + "\\.DuOS\\" + PackageNameEvents.packageName + ".txt";
            // The file is read whole into a list so the header search and insert work on one
            // sequence before any write happens.
            List<String> lines = new List<String>();
            if (File.Exists(filename))
            {
                foreach (string line in File.ReadAllLines(filename))
                {
                    lines.Add(line);
                }
            }

            // The header lookup is an exact line match. A new header goes on top with an extra
            // NewLine, and every entry already ends in NewLine. The rewrite below therefore leaves
            // a blank line after the header and after each entry. ReadAllLines returns those as
            // empty strings, which the exact match and Opening both pass over. New entries go
            // straight under the header, newest first, and no duplicate check is made.
            if (lines.IndexOf("[" + section + "]") < 0)
            {
                // Worked example on an empty file with entry "TAP:A:1024,512" plus NewLine: the
                // list becomes the header-plus-NewLine and the entry, and the file then reads
                // [Keyboard], a blank line, TAP:A:1024,512 and a blank line, one per line.
                lines.Insert(0, "["+section+"]"+Environment.NewLine);
                lines.Insert(1, entry);
            }
            else
            {
                // IndexOf finds the first exact header line, so if "[Keyboard]" appears twice, new
                // entries go only under the first one. The entry lands right after the header,
                // ahead of the blank line that follows it.
                lines.Insert(lines.IndexOf("[" + section + "]") + 1, entry);
            }
            // File.Create truncates the file to empty, and the using closes the handle so
            // AppendAllText can reopen it. Lines are then appended one at a time; if an append
            // throws, the file keeps only the lines written so far. If the .DuOS folder is
            // missing, File.Create throws DirectoryNotFoundException.
            using (File.Create(filename)) { };
            // Each AppendAllText opens, writes and closes the file, so a list of n lines means n
            // separate opens after the truncate.
            foreach (string line in lines)
            {
                File.AppendAllText(filename, line + Environment.NewLine);
            }
        }

        /// <summary>
        /// Deletes at most one line whose second ':'-separated field equals key. When the file is
        /// missing, the list stays empty and the rewrite below creates an empty file at that path.
        /// </summary>
        private void removeFromPackageFile(String key)
        {
            string filename = Environment.GetEnvironmentVariable("USERPROFILE") + "\\.DuOS\\" + PackageNameEvents.packageName + ".txt";
            List<String> lines = new List<String>();
            int index = -1;
            if (File.Exists(filename))
            {
                foreach (string line in File.ReadAllLines(filename))
                {
                    lines.Add(line);
                }
            }

            // Matches the key field of "GESTURE:KEY[:x,y]" lines, as Opening reads it, across
            // both sections and every gesture. Only one line goes: the text of the last match,
            // removed at its first occurrence. When nothing matches, the list is unchanged, but
            // the file is still rewritten.
            foreach (string line in lines)
            {
                // Example: "TAP:A:1024,512" splits into TAP, A and 1024,512, so fields[1] is A.
                // "[Keyboard]" and blank lines give one field and are skipped.
                string[] fields = line.Split(':');
                if (fields.Length >= 2 && fields[1] == key)
                {
                    // The scan keeps running after a match, so index ends at the last match; with
                    // "TAP:A:10,10" above "SWIPE_UP:A:20,20", the SWIPE_UP line is the one
                    // removed.
                    index = lines.IndexOf(line);
                }
            }
            if (index != -1)
            {
                // RemoveAt shifts later lines up by one and keeps the order of the rest.
                lines.RemoveAt(index);
            }

            // Same truncate-then-append rewrite as in writeToPackageFile, with the same
            // partial-file outcome if an append throws.
            using (File.Create(filename)) { };
            foreach (string line in lines)
            {
                File.AppendAllText(filename, line + Environment.NewLine);
            }
        }
        /// <summary>
        /// Handles the up-arrow entry under Alphabets, saving the key as "&amp;" rather than its
        /// caption. Opening maps "&amp;" back to UP_ARROW to restore the check mark, so the two
        /// must change together. Clicking a checked item unmaps the key; clicking an unchecked one
        /// maps it. Writing does not set the check; the check appears the next time Opening reads
        /// the file.
        /// </summary>
        void On_UpArrowClick(object sender,EventArgs e)
        {
            // tsmi and item are the same object seen as two types. The cast throws
            // InvalidCastException if sender is not a ToolStripMenuItem, where as would only give
            // null.
            ToolStripDropDownItem tsmi = sender as ToolStripDropDownItem;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The check state, not the file, decides between remove and add, so this branch relies
            // on Opening having checked the item from the file.
            if (item.CheckState == CheckState.Checked)
            {
                removeFromPackageFile("&");
                // The check is cleared here at once, so the next click on this item takes the add
                // path below.
                item.CheckState = CheckState.Unchecked;
            }
            else
            {
                // tsmi.OwnerItem is the category (Alphabets, Numbers or Gamepad), and its
                // OwnerItem is the gesture. Tilt gestures are saved with no position, as
                // "TILT_UP:&". The others carry the last right-click point, as
                // "SWIPE_UP:&:1024,512". Only the Gamepad category goes to [Gamepad]; letters and
                // numbers both go to [Keyboard].
                if (tsmi.OwnerItem.OwnerItem.ToString().Contains("Tilt"))
                {
                    if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                    {
                        // ToUpper turns the gesture caption "Tilt_Up" into TILT_UP, giving the
                        // entry "TILT_UP:&" plus NewLine.
                        writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":&"+ Environment.NewLine);
                    }
                    else
                    {
                        writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":&"+ Environment.NewLine);
                    }
                    // return skips the positional branch below, so a tilt entry never carries x
                    // and y.
                    return;
                }
                if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                {
                    // With x 1024 and y 512 from the last right press, a Swipe_Up gesture gives
                    // "SWIPE_UP:&:1024,512" plus NewLine. Because x and y are static, that press
                    // may have been in another InputMapperWindow.
                    writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":&:" + x + "," + y + Environment.NewLine);
                }
                else
                {
                    writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":&:" + x + "," + y + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Same as On_UpArrowClick, with "(" standing for DOWN_ARROW.
        /// </summary>
        void On_DownArrowClick(object sender, EventArgs e)
        {
            ToolStripDropDownItem tsmi = sender as ToolStripDropDownItem;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.CheckState == CheckState.Checked)
            {
                // This symbol must stay equal to the one written below and to the one Opening maps
                // to DOWN_ARROW, or the item would never show as checked again.
                removeFromPackageFile("(");
                item.CheckState = CheckState.Unchecked;
            }
            else
            {
                if (tsmi.OwnerItem.OwnerItem.ToString().Contains("Tilt"))
                {
                    if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                    {
                        // Under Tilt_Left this writes "TILT_LEFT:(" plus NewLine, with no
                        // position.
                        writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper()+":("  +Environment.NewLine);
                    }
                    else
                    {
                        writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":(" + Environment.NewLine);
                    }
                    return;
                }
                if(tsmi.OwnerItem.ToString().Equals("Gamepad"))
                {
                    // Under Drag_Up with x 300 and y 1548 this writes "DRAG_UP:(:300,1548" plus
                    // NewLine.
                    writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":(:" + x + "," + y + Environment.NewLine);
                }
                else {
                    writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":(:" + x + "," + y + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Same as On_UpArrowClick, with "%" standing for LEFT_ARROW.
        /// </summary>
        void On_LeftArrowClick(object sender, EventArgs e)
        {
            ToolStripDropDownItem tsmi = sender as ToolStripDropDownItem;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.CheckState == CheckState.Checked)
            {
                // Removes one line whose key field is "%", whichever gesture or section it sits
                // under; the open gesture plays no part.
                removeFromPackageFile("%");
                item.CheckState = CheckState.Unchecked;
            }
            else
            {
                if (tsmi.OwnerItem.OwnerItem.ToString().Contains("Tilt"))
                {
                    if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                    {
                        // Even under the Gamepad category, the symbol written is the same "%" used
                        // for the keyboard arrow.
                        writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":%"+ Environment.NewLine);
                    }
                    else
                    {
                        writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":%" + Environment.NewLine);
                    }
                    return;
                }
                if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                {
                    // The key field is "%" and the point follows a second colon, e.g.
                    // "TAP:%:0,2048", which the inclusive range test allows.
                    writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":%:" +x +","+y +Environment.NewLine);
                }
                else
                {
                    writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":%:"+ x + "," + y + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Same as On_UpArrowClick, with "'" standing for RIGHT_ARROW.
        /// </summary>
        void On_RightArrowClick(object sender, EventArgs e)
        {
            ToolStripDropDownItem tsmi = sender as ToolStripDropDownItem;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.CheckState == CheckState.Checked)
            {
                // Matching is on the key field alone, so this removes the last line in the file
                // keyed "'", whichever gesture saved it.
                removeFromPackageFile("'");
                item.CheckState = CheckState.Unchecked;
            }
            else
            {
                if (tsmi.OwnerItem.OwnerItem.ToString().Contains("Tilt"))
                {
                    if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                    {
                        // Under Tilt_Down this writes "TILT_DOWN:'" plus NewLine.
                        writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() +":'" + Environment.NewLine);
                    }
                    else
                    {
                        writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":'" + Environment.NewLine);
                    }
                    return;
                }
                if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                {
                    // Under Swipe_Right with x 2048 and y 0 this writes "SWIPE_RIGHT:':2048,0"
                    // plus NewLine.
                    writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":':" +x +","+y +Environment.NewLine);
                }
                else
                {
                    writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":':" + x + "," + y + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Handles every letter, digit and gamepad item, saving the caption itself as the key, e.g.
        /// "TAP:A:1024,512". Gamepad A and keyboard A share the caption "A", so only the section
        /// they are written under tells them apart.
        /// </summary>
        void On_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem tsmi = sender as ToolStripDropDownItem;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.CheckState == CheckState.Checked)
            {
                // Removal is by caption alone, so unchecking gamepad B can delete a line saved by
                // keyboard B in the other section, and the reverse.
                removeFromPackageFile(tsmi.ToString());
                item.CheckState = CheckState.Unchecked;
            }
            else
            {
                // The arrow handlers test for "Tilt" and this one for "Tilt_". Both tests match
                // the four tilt gesture captions and no other gesture caption.
                if (tsmi.OwnerItem.OwnerItem.ToString().Contains("Tilt_"))
                {
                    if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                    {
                        // For the L1 item under Tilt_Right this writes "TILT_RIGHT:L1" plus
                        // NewLine under [Gamepad].
                        writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":"+tsmi.ToString()+Environment.NewLine);
                    }
                    else
                    {
                        writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper()+":"+ tsmi.ToString() + Environment.NewLine);
                    }
                    // Returning here keeps tilt entries free of coordinates, as in the arrow
                    // handlers.
                    return;
                }
                if (tsmi.OwnerItem.ToString().Equals("Gamepad"))
                {
                    // Example: R2 under Drag_Down with x 100 and y 2000 gives
                    // "DRAG_DOWN:R2:100,2000" plus NewLine in [Gamepad].
                    writeToPackageFile("Gamepad", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":" + tsmi.ToString() + ":" + x + "," + y + Environment.NewLine);
                }
                else
                {
                    // Letters and digits both reach this branch, e.g. "TAP:7:512,512" in
                    // [Keyboard].
                    writeToPackageFile("Keyboard", tsmi.OwnerItem.OwnerItem.ToString().ToUpper() + ":" + tsmi.ToString() + ":" + x + "," + y + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Serves DropDownOpening for Tap, each direction gesture and the three categories. It
        /// rereads the file on each open, so the check marks follow the file as it stands at that
        /// moment.
        /// </summary>
        private void Opening(object sender, EventArgs e)
        {
            string filename = Environment.GetEnvironmentVariable("USERPROFILE") + "\\.DuOS\\" + PackageNameEvents.packageName + ".txt";
            // Duplicates are kept; checking an item twice has the same effect as checking it once.
            List<String> mappedKeys = new List<String>();
            if (File.Exists(filename))
            {
                foreach (string line in File.ReadAllLines(filename))
                {
                    // Field 1 of every "GESTURE:KEY[:x,y]" line is collected, whatever its section
                    // or gesture. Headers and blank lines have no ':' and are skipped. Arrow keys
                    // are stored as symbols and mapped back here to the captions their menu items
                    // use.
                    string[] fields = line.Split(':');
                    // Example: "TILT_UP:&" splits into TILT_UP and &, so UP_ARROW is added.
                    if (fields.Length >= 2)
                    {

                        if (fields[1].Equals("&"))
                        {
                            fields[1] = "UP_ARROW";
                        }
                        else if (fields[1].Equals("("))
                        {
                            fields[1] = "DOWN_ARROW";
                        }
                        else if (fields[1].Equals("%"))
                        {
                            fields[1] = "LEFT_ARROW";
                        }
                        else if (fields[1].Equals("'"))
                        {
                            fields[1] = "RIGHT_ARROW";
                        }
                        // Non-arrow keys are added as written, e.g. "L2" or "7", and later
                        // compared with captions exactly, case included.
                        mappedKeys.Add(fields[1]);
                    }
                }
            }
            

            // ToolStripItem.ToString returns the item's Text, so these tests match the captions
            // set in InitializeComponent. The gesture tests form one else-if chain, so at most one
            // gesture branch runs. The category tests below are separate ifs because this handler
            // serves gestures and categories alike.
            if (sender.ToString().Contains("Tap"))
            {
                // Alphabets, Numbers and Gamepad are one shared set of items. A tool strip item
                // has a single owner, so adding them to this gesture's drop-down moves them out of
                // whichever gesture held them before. That is why OwnerItem.OwnerItem in the click
                // handlers names the gesture opened most recently. A gesture branch that left one
                // of the three out would keep it under the previous gesture.
                tapToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Swipe_Up"))
            {
                // Each direction branch repeats the Tap move for its own gesture item, with the
                // same three categories in the same order.
                this.swipeUpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Swipe_Down"))
            {
                this.swipeDownToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Swipe_Left"))
            {
                this.swipeLeftToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Swipe_Right"))
            {
                this.swipeRightToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Drag_Up"))
            {
                dragUpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Drag_Down"))
            {
                this.dragDownToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Drag_Left"))
            {
                this.dragLeftToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Drag_Right"))
            {
                this.dragRightToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Tilt_Up"))
            {
                // Tilt gestures get the same three categories; only the click handlers decide that
                // tilt entries carry no point.
                this.tiltUpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Tilt_Down"))
            {
                this.tiltDownToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Tilt_Left"))
            {
                this.tiltLeftToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            else if (sender.ToString().Contains("Tilt_Right"))
            {
                this.tiltRightToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.alphabetsToolStripMenuItem, this.numbersToolStripMenuItem, this.gamepadToolStripMenuItem });
            }
            // No category caption contains a gesture word and no gesture caption contains a
            // category word, so for any sender only one group of tests acts.
            if (sender.ToString().Contains("Alphabets"))
            {
                // Thirty items: the 26 letters followed by the four arrow items, each arrow tied
                // to its own symbol handler.
                this.alphabetsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.aToolStripMenuItem, this.bToolStripMenuItem, this.cToolStripMenuItem, this.dToolStripMenuItem, this.eToolStripMenuItem, this.fToolStripMenuItem, this.gToolStripMenuItem, this.hToolStripMenuItem, this.iToolStripMenuItem, this.jToolStripMenuItem, this.kToolStripMenuItem, this.lToolStripMenuItem, this.mToolStripMenuItem, this.nToolStripMenuItem, this.oToolStripMenuItem, this.pToolStripMenuItem, this.qToolStripMenuItem, this.rToolStripMenuItem, this.sToolStripMenuItem, this.tToolStripMenuItem, this.uToolStripMenuItem, this.vToolStripMenuItem, this.wToolStripMenuItem, this.xToolStripMenuItem, this.yToolStripMenuItem, this.zToolStripMenuItem, this.upArrowToolStripMenuItem1, this.downArrowToolStripMenuItem1, this.leftArrowToolStripMenuItem1, this.rightArrowToolStripMenuItem1 });
                // Checks every item whose caption was saved under any gesture. A key mapped under
                // Tap therefore also shows checked under Swipe_Up, and gamepad A shows checked for
                // a keyboard A. This loop only ever sets checks; only the click handlers clear
                // them.
                foreach (String key in mappedKeys)
                {
                    // The foreach casts each child to ToolStripMenuItem, which holds for every
                    // item added above.
                    foreach (ToolStripMenuItem item in alphabetsToolStripMenuItem.DropDownItems)
                    {
                        // Example: key UP_ARROW, mapped from "&" above, equals the caption of
                        // upArrowToolStripMenuItem1 and checks it.
                        if (key == item.ToString())
                        {
                            item.CheckState = CheckState.Checked;
                        }
                    }
                }
            }
            if (sender.ToString().Contains("Numbers"))
            {
                // Ten digit items, 0 to 9; a saved "TAP:7:512,512" checks item 7 under any
                // gesture.
                this.numbersToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem_0, this.toolStripMenuItem_1, this.toolStripMenuItem_2, this.toolStripMenuItem_3, this.toolStripMenuItem_4, this.toolStripMenuItem_5, this.toolStripMenuItem_6, this.toolStripMenuItem_7, this.toolStripMenuItem_8, this.toolStripMenuItem_9 });
                // The same exact-caption check as for Alphabets, run over the digit items only.
                foreach (String key in mappedKeys)
                {
                    foreach (ToolStripMenuItem item in numbersToolStripMenuItem.DropDownItems)
                    {
                        if (key == item.ToString())
                        {
                            item.CheckState = CheckState.Checked;
                        }
                    }
                }
            }
            if (sender.ToString().Contains("Gamepad"))
            {
                // Twenty-two gamepad items; a saved "SWIPE_LEFT:DPAD_UP:10,10" checks DPAD_UP when
                // this category opens.
                this.gamepadToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.gAToolStripMenuItem, this.gBToolStripMenuItem, this.gCtoolStripMenuItem, this.gXToolStripMenuItem, this.gYToolStripMenuItem, this.gZtoolStripMenuItem, this.dUToolStripMenuItem, this.dDToolStripMenuItem, this.dLToolStripMenuItem, this.dRToolStripMenuItem, this.lJUtoolStripMenuItem, this.lJDtoolStripMenuItem, this.lJLtoolStripMenuItem, this.lJRtoolStripMenuItem, this.rJUToolStripMenuItem, this.rJDToolStripMenuItem, this.rJLToolStripMenuItem, this.rJRToolStripMenuItem, this.l1ToolStripMenuItem, this.l2ToolStripMenuItem, this.r1ToolStripMenuItem, this.r2ToolStripMenuItem });
                foreach (String key in mappedKeys)
                {
                    foreach (ToolStripMenuItem item in gamepadToolStripMenuItem.DropDownItems)
                    {
                        if (key == item.ToString())
                        {
                            item.CheckState = CheckState.Checked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// components holds contextMenuStrip, because the strip was created with it in
        /// InitializeComponent, so disposing components disposes the menu. base.Dispose runs
        /// whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container handed to the ContextMenuStrip constructor and released by Dispose; null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Top-level menu of Tap, Swipe, Drag and Tilt, shown by mouse_Click at the press point
        /// rather than through the form's ContextMenuStrip property.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swipeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swipeUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swipeDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swipeLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swipeRightToolStripMenuItem;
        /// <summary>
        /// Alphabets, Numbers and Gamepad each exist once. Opening moves them under whichever
        /// gesture opens and fills their own drop-downs when they open.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem alphabetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem numbersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gamepadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upArrowToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem downArrowToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem leftArrowToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rightArrowToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_0;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_9;
        private System.Windows.Forms.ToolStripMenuItem gAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gCtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gZtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rJDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rJLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rJRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rJUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem l1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem l2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem r1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem r2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lJUtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lJDtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lJLtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lJRtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uPARROWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dOWNARROWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lEFTARROWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rIGHTARROWToolStripMenuItem;
        /// <summary>
        /// Tilt, like Swipe and Drag, only groups its four direction items and has no Opening
        /// handler of its own.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tiltToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiltUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiltDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiltLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiltRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragRightToolStripMenuItem;

        /// <summary>
        /// Wires Tap, the twelve direction items and the three categories to Opening, and every key
        /// item to On_Click or one of the arrow handlers. The categories start with no children,
        /// Gamepad starts with Visible false, and Red is the form's transparency key.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputMapperWindow));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swipeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swipeUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swipeDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swipeLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swipeRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiltUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiltDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiltLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiltRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alphabetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gamepadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upArrowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.downArrowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.leftArrowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.rightArrowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.gAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gCtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gZtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lJUtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lJDtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lJLtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lJRtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rJUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rJDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rJLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rJRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.l1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.l2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.r1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.r2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uPARROWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dOWNARROWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lEFTARROWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rIGHTARROWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tapToolStripMenuItem,
            this.swipeToolStripMenuItem,
            this.dragtoolStripMenuItem,
            this.tiltToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip2";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 114);
            // 
            // tapToolStripMenuItem
            // 
            this.tapToolStripMenuItem.Name = "tapToolStripMenuItem";
            this.tapToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tapToolStripMenuItem.Text = "Tap";
            this.tapToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // swipeToolStripMenuItem
            // 
            this.swipeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.swipeUpToolStripMenuItem,
            this.swipeDownToolStripMenuItem,
            this.swipeLeftToolStripMenuItem,
            this.swipeRightToolStripMenuItem});
            this.swipeToolStripMenuItem.Name = "swipeToolStripMenuItem";
            this.swipeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swipeToolStripMenuItem.Text = "Swipe";
            // 
            // swipeUpToolStripMenuItem
            // 
            this.swipeUpToolStripMenuItem.Name = "swipeUpToolStripMenuItem";
            this.swipeUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swipeUpToolStripMenuItem.Text = "Swipe_Up";
            this.swipeUpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // swipeDownToolStripMenuItem
            // 
            this.swipeDownToolStripMenuItem.Name = "swipeDownToolStripMenuItem";
            this.swipeDownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swipeDownToolStripMenuItem.Text = "Swipe_Down";
            this.swipeDownToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // swipeLeftToolStripMenuItem
            // 
            this.swipeLeftToolStripMenuItem.Name = "swipeLeftToolStripMenuItem";
            this.swipeLeftToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swipeLeftToolStripMenuItem.Text = "Swipe_Left";
            this.swipeLeftToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // swipeRightToolStripMenuItem
            // 
            this.swipeRightToolStripMenuItem.Name = "swipeRightToolStripMenuItem";
            this.swipeRightToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swipeRightToolStripMenuItem.Text = "Swipe_Right";
            this.swipeRightToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // tiltToolStripMenuItem
            // 
            this.tiltToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tiltUpToolStripMenuItem,
            this.tiltDownToolStripMenuItem,
            this.tiltLeftToolStripMenuItem,
            this.tiltRightToolStripMenuItem});
            this.tiltToolStripMenuItem.Name = "tiltToolStripMenuItem";
            this.tiltToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tiltToolStripMenuItem.Text = "Tilt";
            // 
            // tiltUpToolStripMenuItem
            // 
            this.tiltUpToolStripMenuItem.Name = "tiltUpToolStripMenuItem";
            this.tiltUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tiltUpToolStripMenuItem.Text = "Tilt_Up";
            this.tiltUpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // tiltDownToolStripMenuItem
            // 
            this.tiltDownToolStripMenuItem.Name = "tiltDownToolStripMenuItem";
            this.tiltDownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tiltDownToolStripMenuItem.Text = "Tilt_Down";
            this.tiltDownToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // tiltLeftToolStripMenuItem
            // 
            this.tiltLeftToolStripMenuItem.Name = "tiltLeftToolStripMenuItem";
            this.tiltLeftToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tiltLeftToolStripMenuItem.Text = "Tilt_Left";
            this.tiltLeftToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // tiltRightToolStripMenuItem
            // 
            this.tiltRightToolStripMenuItem.Name = "tiltRightToolStripMenuItem";
            this.tiltRightToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tiltRightToolStripMenuItem.Text = "Tilt_Right";
            this.tiltRightToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // alphabetsToolStripMenuItem
            // 
            this.alphabetsToolStripMenuItem.Name = "alphabetsToolStripMenuItem";
            this.alphabetsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.alphabetsToolStripMenuItem.Text = "Alphabets";
            this.alphabetsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // numbersToolStripMenuItem
            // 
            this.numbersToolStripMenuItem.Name = "numbersToolStripMenuItem";
            this.numbersToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.numbersToolStripMenuItem.Text = "Numbers";
            this.numbersToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // gamepadToolStripMenuItem
            // 
            this.gamepadToolStripMenuItem.Name = "gamepadToolStripMenuItem";
            this.gamepadToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.gamepadToolStripMenuItem.Text = "Gamepad";
            this.gamepadToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            this.gamepadToolStripMenuItem.Visible = false;
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            this.aToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aToolStripMenuItem.Text = "A";
            this.aToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // bToolStripMenuItem
            // 
            this.bToolStripMenuItem.Name = "bToolStripMenuItem";
            this.bToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.bToolStripMenuItem.Text = "B";
            this.bToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // cToolStripMenuItem
            // 
            this.cToolStripMenuItem.Name = "cToolStripMenuItem";
            this.cToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cToolStripMenuItem.Text = "C";
            this.cToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dToolStripMenuItem
            // 
            this.dToolStripMenuItem.Name = "dToolStripMenuItem";
            this.dToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem.Text = "D";
            this.dToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // eToolStripMenuItem
            // 
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            this.eToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.eToolStripMenuItem.Text = "E";
            this.eToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // fToolStripMenuItem
            // 
            this.fToolStripMenuItem.Name = "fToolStripMenuItem";
            this.fToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.fToolStripMenuItem.Text = "F";
            this.fToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gToolStripMenuItem
            // 
            this.gToolStripMenuItem.Name = "gToolStripMenuItem";
            this.gToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.gToolStripMenuItem.Text = "G";
            this.gToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // hToolStripMenuItem
            // 
            this.hToolStripMenuItem.Name = "hToolStripMenuItem";
            this.hToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hToolStripMenuItem.Text = "H";
            this.hToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // iToolStripMenuItem
            // 
            this.iToolStripMenuItem.Name = "iToolStripMenuItem";
            this.iToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.iToolStripMenuItem.Text = "I";
            this.iToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // jToolStripMenuItem
            // 
            this.jToolStripMenuItem.Name = "jToolStripMenuItem";
            this.jToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.jToolStripMenuItem.Text = "J";
            this.jToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // kToolStripMenuItem
            // 
            this.kToolStripMenuItem.Name = "kToolStripMenuItem";
            this.kToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.kToolStripMenuItem.Text = "K";
            this.kToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lToolStripMenuItem
            // 
            this.lToolStripMenuItem.Name = "lToolStripMenuItem";
            this.lToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.lToolStripMenuItem.Text = "L";
            this.lToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // mToolStripMenuItem
            // 
            this.mToolStripMenuItem.Name = "mToolStripMenuItem";
            this.mToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mToolStripMenuItem.Text = "M";
            this.mToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // nToolStripMenuItem
            // 
            this.nToolStripMenuItem.Name = "nToolStripMenuItem";
            this.nToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.nToolStripMenuItem.Text = "N";
            this.nToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // oToolStripMenuItem
            // 
            this.oToolStripMenuItem.Name = "oToolStripMenuItem";
            this.oToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.oToolStripMenuItem.Text = "O";
            this.oToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // pToolStripMenuItem
            // 
            this.pToolStripMenuItem.Name = "pToolStripMenuItem";
            this.pToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.pToolStripMenuItem.Text = "P";
            this.pToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // qToolStripMenuItem
            // 
            this.qToolStripMenuItem.Name = "qToolStripMenuItem";
            this.qToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.qToolStripMenuItem.Text = "Q";
            this.qToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rToolStripMenuItem
            // 
            this.rToolStripMenuItem.Name = "rToolStripMenuItem";
            this.rToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.rToolStripMenuItem.Text = "R";
            this.rToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // sToolStripMenuItem
            // 
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sToolStripMenuItem.Text = "S";
            this.sToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // tToolStripMenuItem
            // 
            this.tToolStripMenuItem.Name = "tToolStripMenuItem";
            this.tToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tToolStripMenuItem.Text = "T";
            this.tToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // uToolStripMenuItem
            // 
            this.uToolStripMenuItem.Name = "uToolStripMenuItem";
            this.uToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.uToolStripMenuItem.Text = "U";
            this.uToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // vToolStripMenuItem
            // 
            this.vToolStripMenuItem.Name = "vToolStripMenuItem";
            this.vToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.vToolStripMenuItem.Text = "V";
            this.vToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // wToolStripMenuItem
            // 
            this.wToolStripMenuItem.Name = "wToolStripMenuItem";
            this.wToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.wToolStripMenuItem.Text = "W";
            this.wToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // xToolStripMenuItem
            // 
            this.xToolStripMenuItem.Name = "xToolStripMenuItem";
            this.xToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.xToolStripMenuItem.Text = "X";
            this.xToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // yToolStripMenuItem
            // 
            this.yToolStripMenuItem.Name = "yToolStripMenuItem";
            this.yToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.yToolStripMenuItem.Text = "Y";
            this.yToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // zToolStripMenuItem
            // 
            this.zToolStripMenuItem.Name = "zToolStripMenuItem";
            this.zToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.zToolStripMenuItem.Text = "Z";
            this.zToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // upArrowToolStripMenuItem1
            // 
            this.upArrowToolStripMenuItem1.Name = "upArrowToolStripMenuItem1";
            this.upArrowToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.upArrowToolStripMenuItem1.Text = "UP_ARROW";
            this.upArrowToolStripMenuItem1.Click += new System.EventHandler(this.On_UpArrowClick);
            // 
            // downArrowToolStripMenuItem1
            // 
            this.downArrowToolStripMenuItem1.Name = "downArrowToolStripMenuItem1";
            this.downArrowToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.downArrowToolStripMenuItem1.Text = "DOWN_ARROW";
            this.downArrowToolStripMenuItem1.Click += new System.EventHandler(this.On_DownArrowClick);
            // 
            // leftArrowToolStripMenuItem1
            // 
            this.leftArrowToolStripMenuItem1.Name = "leftArrowToolStripMenuItem1";
            this.leftArrowToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.leftArrowToolStripMenuItem1.Text = "LEFT_ARROW";
            this.leftArrowToolStripMenuItem1.Click += new System.EventHandler(this.On_LeftArrowClick);
            // 
            // rightArrowToolStripMenuItem1
            // 
            this.rightArrowToolStripMenuItem1.Name = "rightArrowToolStripMenuItem1";
            this.rightArrowToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.rightArrowToolStripMenuItem1.Text = "RIGHT_ARROW";
            this.rightArrowToolStripMenuItem1.Click += new System.EventHandler(this.On_RightArrowClick);
            // 
            // toolStripMenuItem_0
            // 
            this.toolStripMenuItem_0.Name = "toolStripMenuItem_0";
            this.toolStripMenuItem_0.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_0.Text = "0";
            this.toolStripMenuItem_0.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_1
            // 
            this.toolStripMenuItem_1.Name = "toolStripMenuItem_1";
            this.toolStripMenuItem_1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_1.Text = "1";
            this.toolStripMenuItem_1.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_2
            // 
            this.toolStripMenuItem_2.Name = "toolStripMenuItem_2";
            this.toolStripMenuItem_2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_2.Text = "2";
            this.toolStripMenuItem_2.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_3
            // 
            this.toolStripMenuItem_3.Name = "toolStripMenuItem_3";
            this.toolStripMenuItem_3.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_3.Text = "3";
            this.toolStripMenuItem_3.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_4
            // 
            this.toolStripMenuItem_4.Name = "toolStripMenuItem_4";
            this.toolStripMenuItem_4.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_4.Text = "4";
            this.toolStripMenuItem_4.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_5
            // 
            this.toolStripMenuItem_5.Name = "toolStripMenuItem_5";
            this.toolStripMenuItem_5.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_5.Text = "5";
            this.toolStripMenuItem_5.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_6
            // 
            this.toolStripMenuItem_6.Name = "toolStripMenuItem_6";
            this.toolStripMenuItem_6.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_6.Text = "6";
            this.toolStripMenuItem_6.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_7
            // 
            this.toolStripMenuItem_7.Name = "toolStripMenuItem_7";
            this.toolStripMenuItem_7.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_7.Text = "7";
            this.toolStripMenuItem_7.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_8
            // 
            this.toolStripMenuItem_8.Name = "toolStripMenuItem_8";
            this.toolStripMenuItem_8.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_8.Text = "8";
            this.toolStripMenuItem_8.Click += new System.EventHandler(this.On_Click);
            // 
            // toolStripMenuItem_9
            // 
            this.toolStripMenuItem_9.Name = "toolStripMenuItem_9";
            this.toolStripMenuItem_9.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_9.Text = "9";
            this.toolStripMenuItem_9.Click += new System.EventHandler(this.On_Click);
            // 
            // gAToolStripMenuItem
            // 
            this.gAToolStripMenuItem.Name = "gAToolStripMenuItem";
            this.gAToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gAToolStripMenuItem.Text = "A";
            this.gAToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gBToolStripMenuItem
            // 
            this.gBToolStripMenuItem.Name = "gBToolStripMenuItem";
            this.gBToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gBToolStripMenuItem.Text = "B";
            this.gBToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gCtoolStripMenuItem
            // 
            this.gCtoolStripMenuItem.Name = "gCtoolStripMenuItem";
            this.gCtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gCtoolStripMenuItem.Text = "C";
            this.gCtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gXToolStripMenuItem
            // 
            this.gXToolStripMenuItem.Name = "gXToolStripMenuItem";
            this.gXToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gXToolStripMenuItem.Text = "X";
            this.gXToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gYToolStripMenuItem
            // 
            this.gYToolStripMenuItem.Name = "gYToolStripMenuItem";
            this.gYToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gYToolStripMenuItem.Text = "Y";
            this.gYToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // gZtoolStripMenuItem
            // 
            this.gZtoolStripMenuItem.Name = "gZtoolStripMenuItem";
            this.gZtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.gZtoolStripMenuItem.Text = "Z";
            this.gZtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dUToolStripMenuItem
            // 
            this.dUToolStripMenuItem.Name = "dUToolStripMenuItem";
            this.dUToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.dUToolStripMenuItem.Text = "DPAD_UP";
            this.dUToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dDToolStripMenuItem
            // 
            this.dDToolStripMenuItem.Name = "dDToolStripMenuItem";
            this.dDToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.dDToolStripMenuItem.Text = "DPAD_DOWN";
            this.dDToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dLToolStripMenuItem
            // 
            this.dLToolStripMenuItem.Name = "dLToolStripMenuItem";
            this.dLToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.dLToolStripMenuItem.Text = "DPAD_LEFT";
            this.dLToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dRToolStripMenuItem
            // 
            this.dRToolStripMenuItem.Name = "dRToolStripMenuItem";
            this.dRToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.dRToolStripMenuItem.Text = "DPAD_RIGHT";
            this.dRToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lJUtoolStripMenuItem
            // 
            this.lJUtoolStripMenuItem.Name = "lJUtoolStripMenuItem";
            this.lJUtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.lJUtoolStripMenuItem.Text = "LJOYSTICK_UP";
            this.lJUtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lJDtoolStripMenuItem
            // 
            this.lJDtoolStripMenuItem.Name = "lJDtoolStripMenuItem";
            this.lJDtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.lJDtoolStripMenuItem.Text = "LJOYSTICK_DOWN";
            this.lJDtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lJLtoolStripMenuItem
            // 
            this.lJLtoolStripMenuItem.Name = "lJLtoolStripMenuItem";
            this.lJLtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.lJLtoolStripMenuItem.Text = "LJOYSTICK_LEFT";
            this.lJLtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lJRtoolStripMenuItem
            // 
            this.lJRtoolStripMenuItem.Name = "lJRtoolStripMenuItem";
            this.lJRtoolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.lJRtoolStripMenuItem.Text = "LJOYSTICK_RIGHT";
            this.lJRtoolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rJUToolStripMenuItem
            // 
            this.rJUToolStripMenuItem.Name = "rJUToolStripMenuItem";
            this.rJUToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.rJUToolStripMenuItem.Text = "RJOYSTICK_UP";
            this.rJUToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rJDToolStripMenuItem
            // 
            this.rJDToolStripMenuItem.Name = "rJDToolStripMenuItem";
            this.rJDToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.rJDToolStripMenuItem.Text = "RJOYSTICK_DOWN";
            this.rJDToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rJLToolStripMenuItem
            // 
            this.rJLToolStripMenuItem.Name = "rJLToolStripMenuItem";
            this.rJLToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.rJLToolStripMenuItem.Text = "RJOYSTICK_LEFT";
            this.rJLToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rJRToolStripMenuItem
            // 
            this.rJRToolStripMenuItem.Name = "rJRToolStripMenuItem";
            this.rJRToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.rJRToolStripMenuItem.Text = "RJOYSTICK_RIGHT";
            this.rJRToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // l1ToolStripMenuItem
            // 
            this.l1ToolStripMenuItem.Name = "l1ToolStripMenuItem";
            this.l1ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.l1ToolStripMenuItem.Text = "L1";
            this.l1ToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // l2ToolStripMenuItem
            // 
            this.l2ToolStripMenuItem.Name = "l2ToolStripMenuItem";
            this.l2ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.l2ToolStripMenuItem.Text = "L2";
            this.l2ToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // r1ToolStripMenuItem
            // 
            this.r1ToolStripMenuItem.Name = "r1ToolStripMenuItem";
            this.r1ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.r1ToolStripMenuItem.Text = "R1";
            this.r1ToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // r2ToolStripMenuItem
            // 
            this.r2ToolStripMenuItem.Name = "r2ToolStripMenuItem";
            this.r2ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.r2ToolStripMenuItem.Text = "R2";
            this.r2ToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // uPARROWToolStripMenuItem
            // 
            this.uPARROWToolStripMenuItem.Name = "uPARROWToolStripMenuItem";
            this.uPARROWToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.uPARROWToolStripMenuItem.Text = "UP_ARROW";
            this.uPARROWToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dOWNARROWToolStripMenuItem
            // 
            this.dOWNARROWToolStripMenuItem.Name = "dOWNARROWToolStripMenuItem";
            this.dOWNARROWToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.dOWNARROWToolStripMenuItem.Text = "DOWN_ARROW";
            this.dOWNARROWToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // lEFTARROWToolStripMenuItem
            // 
            this.lEFTARROWToolStripMenuItem.Name = "lEFTARROWToolStripMenuItem";
            this.lEFTARROWToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.lEFTARROWToolStripMenuItem.Text = "LEFT_ARROW";
            this.lEFTARROWToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // rIGHTARROWToolStripMenuItem
            // 
            this.rIGHTARROWToolStripMenuItem.Name = "rIGHTARROWToolStripMenuItem";
            this.rIGHTARROWToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.rIGHTARROWToolStripMenuItem.Text = "RIGHT_ARROW";
            this.rIGHTARROWToolStripMenuItem.Click += new System.EventHandler(this.On_Click);
            // 
            // dragtoolStripMenuItem
            // 
            this.dragtoolStripMenuItem.Name = "dragtoolStripMenuItem";
            this.dragtoolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dragtoolStripMenuItem.Text = "Drag";
            this.dragtoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dragUpToolStripMenuItem,
            this.dragDownToolStripMenuItem,
            this.dragLeftToolStripMenuItem,
            this.dragRightToolStripMenuItem});
            // 
            // dragUpToolStripMenuItem
            // 
            this.dragUpToolStripMenuItem.Name = "dragUpToolStripMenuItem";
            this.dragUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dragUpToolStripMenuItem.Text = "Drag_Up";
            this.dragUpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // dragDownToolStripMenuItem
            // 
            this.dragDownToolStripMenuItem.Name = "dragDownToolStripMenuItem";
            this.dragDownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dragDownToolStripMenuItem.Text = "Drag_Down";
            this.dragDownToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // dragLeftToolStripMenuItem
            // 
            this.dragLeftToolStripMenuItem.Name = "dragLeftToolStripMenuItem";
            this.dragLeftToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dragLeftToolStripMenuItem.Text = "Drag_Left";
            this.dragLeftToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // dragRightToolStripMenuItem
            // 
            this.dragRightToolStripMenuItem.Name = "dragRightToolStripMenuItem";
            this.dragRightToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dragRightToolStripMenuItem.Text = "Drag_Right";
            this.dragRightToolStripMenuItem.DropDownOpening += new System.EventHandler(this.Opening);
            // 
            // InputMapperWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(518, 416);
            this.ControlBox = false;
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InputMapperWindow";
            this.Opacity = 0.3D;
            this.Text = "InputMapper";
            this.TransparencyKey = System.Drawing.Color.Red;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
