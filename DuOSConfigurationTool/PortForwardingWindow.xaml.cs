/*
 * Lets the user view, add, delete and edit port forwarding rules kept under one node of a shared
 * XML configuration document, through a data grid bound to an in-memory table. The constructor
 * copies the rule elements into rulesTable. Grid edits, the add and delete buttons and the Insert
 * and Delete keys change only that table and set isDataChanged. OK, a Yes answer on Cancel, or a
 * Yes answer while closing first run isTableValid. Only when every port is nonzero does
 * updateRules rebuild the node from the table and save the whole document to config.xml under the
 * user's .DuOS folder. Cell edit events record the edited cell, so the key and text filters know
 * when a port column is being edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Windows.Threading;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Interaction logic for PortForwardingWindow.xaml
    /// </summary> 
     
    public partial class PortForwardingWindow : Window
    {
        /// <summary>
        /// Configuration document passed in by the caller. Rules are read from it and written back
        /// into it in place, so the caller's XmlDocument object changes too.
        /// </summary>
        private System.Xml.XmlDocument _config;
        /// <summary>
        /// Row and display column of the cell being edited. grdRules_BeginningEdit captures them
        /// and grdRules_CellEditEnding uses them; colIndex is -1 whenever no edit is active.
        /// </summary>
        private int rowIndex;
        private int colIndex = -1;

        /// <summary>
        /// Holds rulesTable as its only table, so Tables[0] in the delete handler is the same table
        /// as rulesTable.
        /// </summary>
        public System.Data.DataSet rulesSet;
        /// <summary>
        /// Set by any grid key press, protocol change, add or delete. It is cleared after saving or
        /// when the user declines to save, and it is checked before the window closes.
        /// </summary>
        public bool isDataChanged;
        public System.Data.DataTable rulesTable;
        public List<string> comboboxItemsSource { get; set; }
        /// <summary>
        /// The DataSet must exist before loadRules runs, because loadRules adds the rules table to
        /// it.
        /// </summary>
        public PortForwardingWindow(XmlDocument doc)
        {
            InitializeComponent();
            _config = doc;
            rulesSet = new System.Data.DataSet();
            loadRules();
        }
        /// <summary>
        /// loads port forwarding rules from configuration file
        /// </summary>
        private void loadRules()
        {
            // The protocol drop-down offers only TCP and UDP.
            List<string> protocolComboboxItems = new List<string>();

            protocolComboboxItems.Add("TCP");
            protocolComboboxItems.Add("UDP");

            comboboxItemsSource = protocolComboboxItems;

            ProtocolDropDown.ItemsSource = comboboxItemsSource;


            // The table is built and bound to the grid only when the port forwarding node exists.
            if (_config.SelectSingleNode(MainWindow.PortForward)!=null)
            {
                rulesTable = new System.Data.DataTable("Rules");
                rulesTable.Clear();
                rulesTable.Columns.Add("Name", Type.GetType("System.String"));
                rulesTable.Columns.Add("Protocol", Type.GetType("System.String"));
                rulesTable.Columns.Add("HostPort", Type.GetType("System.String"));
                rulesTable.Columns.Add("GuestPort", Type.GetType("System.String"));

                
                // The first child is taken to be the enabled flag, so the loop runs Count - 1
                // times and each pass first steps to the next sibling. With an enabled node and
                // three rules, it visits the three rule elements.
                XmlNode root = _config.SelectSingleNode(MainWindow.PortForward);
                XmlNode rule = root.FirstChild;
                for (int i = 0; i < root.ChildNodes.Count - 1;i++)
                {
                    rule = rule.NextSibling; //selects rule<i>
                    System.Data.DataRow newRule = rulesTable.NewRow();
                    // Only the first four children of a rule are read, and they are matched by
                    // element name, so their order does not matter. A child with an unmatched name
                    // leaves that column as DBNull.
                    for (int j = 0; j < 4; j++)
                    {
                        if (rule.ChildNodes[j].Name == "name")
                        {
                            newRule["Name"] = rule.ChildNodes[j].InnerText;
                        }
                        else if (rule.ChildNodes[j].Name == "protocol")
                        {
                            newRule["Protocol"] = rule.ChildNodes[j].InnerText;
                        }
                        else if (rule.ChildNodes[j].Name == "hostport")
                        {
                            newRule["HostPort"] = rule.ChildNodes[j].InnerText;
                        }
                        else if (rule.ChildNodes[j].Name == "guestport")
                        {
                            newRule["GuestPort"] = rule.ChildNodes[j].InnerText;
                        }
                    }
                    rulesTable.Rows.Add(newRule);
                }

                rulesSet.Tables.Add(rulesTable);
                grdRules.DataContext = rulesSet.Tables[0];
            }

        }
        /// <summary>
        ///updates rules in the configuration file  
        /// </summary>
        private void updateRules()
        {
            // Cleared first, so the Closing handler, which runs when Close is called after saving,
            // does not ask again.
            isDataChanged = false;
                                  
            int numberOfRules = rulesTable.Rows.Count;
            XmlNode portFwdNode = _config.SelectSingleNode(MainWindow.PortForward);

            // The first child's text is kept as the enabled value, because RemoveAll drops every
            // child of the node.
            string enabled = portFwdNode.FirstChild.InnerText;
            
            portFwdNode.RemoveAll();
            
            XmlNode enabledNode = _config.CreateNode(XmlNodeType.Element, "enabled", null);
            enabledNode.InnerText = enabled;
            portFwdNode.AppendChild(enabledNode);            

            // rule starts at the enabled node and trails the appends. After each new ruleN element
            // is appended, NextSibling lands on it, so the inner loop fills that element's four
            // empty children from row i. Rows 0 and 1 become rule0 and rule1, in table order.
            XmlNode rule = portFwdNode.FirstChild;
            //add attributes for each rule
            for (int i = 0; i < numberOfRules; i++ )
            {                
                XmlNode ruleNode = _config.CreateNode(XmlNodeType.Element, "rule" + i, null);
                XmlNode ruleNameNode = _config.CreateNode(XmlNodeType.Element, "name", null);
                XmlNode ruleProNode = _config.CreateNode(XmlNodeType.Element, "protocol", null);
                XmlNode ruleHPNode = _config.CreateNode(XmlNodeType.Element, "hostport", null);
                XmlNode ruleGPNode = _config.CreateNode(XmlNodeType.Element, "guestport", null);

                ruleNode.AppendChild(ruleNameNode);
                ruleNode.AppendChild(ruleProNode);
                ruleNode.AppendChild(ruleHPNode);
                ruleNode.AppendChild(ruleGPNode);
                portFwdNode.AppendChild(ruleNode);

                rule = rule.NextSibling;  //skip the Enbler node
                
                for (int j = 0; j < 4; j++)
                {
                    if (rule.ChildNodes[j].Name == "name")
                    {
                        rule.ChildNodes[j].InnerText = rulesTable.Rows[i]["Name"].ToString();
                    }
                    else if (rule.ChildNodes[j].Name == "protocol")
                    {
                        rule.ChildNodes[j].InnerText = rulesTable.Rows[i]["Protocol"].ToString();
                    }
                    else if (rule.ChildNodes[j].Name == "hostport")
                    {
                        rule.ChildNodes[j].InnerText = rulesTable.Rows[i]["HostPort"].ToString();
                    }
                    else if (rule.ChildNodes[j].Name == "guestport")
                    {
                        rule.ChildNodes[j].InnerText = rulesTable.Rows[i]["GuestPort"].ToString();
                    }

                }
            }
            // Saves the whole document, not just this node, to config.xml in the folder from
            // getXmlFilePath.
            _config.Save(getXmlFilePath() + @"\config.xml");
        }
        /// <summary>
        /// handles closing of the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Port_Forwaring_Rules_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Yes with valid rules saves and lets the window close. Yes with an invalid port
            // cancels the close, so the user can fix it. No clears the flag and lets the window
            // close.
            if (isDataChanged==true)
            {
                if (System.Windows.Forms.MessageBox.Show("There are Unsaved rules.Do You want to save?", "Port Forwarding", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (isTableValid())
                    {
                        this.updateRules();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    isDataChanged = false;                    
                }
            }
        }

        public static string getXmlFilePath()
        {
            String drive = System.Environment.GetEnvironmentVariable("SystemDrive");
            String userPath = System.Environment.GetEnvironmentVariable("USERPROFILE");
            string[] names = userPath.Split(new char[] { '\\' });

            string userName = names[names.Length - 1];

            string xmlFilePath = drive + @"\Users\" + userName + @"\.DuOS";

            return xmlFilePath;
        }

        
        /// <summary>
        /// handle the add rule button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddRule_Click(object sender, RoutedEventArgs e)
        {
            // A new rule is named Rule plus the current row count and gets zero ports, so it fails
            // isTableValid until both ports are edited. With two rows, the new one is named Rule2
            // and is selected at index 2.
            isDataChanged = true;
            System.Data.DataRow newRule = rulesTable.NewRow();
            int ruleCount = rulesTable.Rows.Count;
            newRule["Name"] = "Rule" + ruleCount;
            newRule["Protocol"] = "TCP";
            newRule["HostPort"] = "0";
            newRule["GuestPort"] = "0";
            rulesTable.Rows.Add(newRule);
            grdRules.SelectedIndex = ruleCount;
        }

        /// <summary>
        /// Handler function for clicking delete rule button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void btnDelRule_Click(object sender, RoutedEventArgs e)
        {
            // With no selection, the last row is the one deleted.
            int row = grdRules.SelectedIndex;
            if (row == -1 && rulesSet.Tables[0].Rows.Count > 0)
            {
                row = rulesSet.Tables[0].Rows.Count - 1;
            }
            if(row!=-1 && row<rulesSet.Tables[0].Rows.Count)
            {
                isDataChanged = true;            
                rulesSet.Tables[0].Rows[row].Delete();
                grdRules.DataContext = rulesSet.Tables[0];
                grdRules.SelectedIndex = row;
            }
            // Whatever was deleted, the selection ends on the last remaining row, or -1 when none
            // remain. With three rows and none selected, row 2 is deleted and row 1 is selected.
            int last = rulesSet.Tables[0].Rows.Count - 1;
            grdRules.SelectedIndex = last;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // When the rules are invalid, the warning has already been shown and the window stays
            // open.
            if (isTableValid())
            {
                updateRules();
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes at once when nothing changed. On Yes it saves and closes only if the
            // rules pass validation; otherwise the window stays open. On No the flag is cleared
            // first, so the Closing handler closes without asking.
            if (isDataChanged == true)
            {
                if (System.Windows.Forms.MessageBox.Show("There are Unsaved rules.Do You want to save?", "Port Forwarding", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (isTableValid())
                    {
                        this.updateRules();
                        this.Close();
                    }
                }
                else
                {
                    isDataChanged = false;
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        private bool isTableValid()
        {
            // Every row is checked and an empty table is valid. For example, a port of "080"
            // passes and "000" fails.
            int numberOfRules = rulesTable.Rows.Count;
            for (int i = 0; i < numberOfRules ; i++)
            {
                // Ports are compared as text, so an empty port or one of zeros only is zero; the
                // first failing rule stops the check, host port before guest port.
                if(rulesTable.Rows[i]["HostPort"].ToString().TrimStart('0') == "")
                {
                    System.Windows.Forms.MessageBox.Show("Current Port Forwarding Rules are Not Valid." + "\n" + "Host port value shouldn't be Zero",
                        "Warning", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                if (rulesTable.Rows[i]["GuestPort"].ToString().TrimStart('0') == "")
                {
                    System.Windows.Forms.MessageBox.Show("Current Port Forwarding Rules are Not Valid." + "\n" + "Guest port value shouldn't be Zero",
                        "Warning", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
            }

            return true;
        }

        private void grdRules_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                // An emptied text cell is stored as "0" at the row and column recorded when the
                // edit began, so isTableValid later rejects it. For an editor that is not a
                // TextBox, editedElement is null and the resulting exception is swallowed by the
                // empty catch.
                TextBox editedElement = e.EditingElement as TextBox;
                if(editedElement.Text == "")
                {
                    rulesTable.Rows[rowIndex][colIndex] = "0";
                }
            }
            catch { }
            // The edit is over, so Insert and Delete act on the rules again.
            colIndex = -1;
        }

        private void grdRules_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // DisplayIndex is the column's current on-screen position. The input filters treat
            // positions 2 and 3 as the host and guest port columns.
            rowIndex = grdRules.SelectedIndex;
            colIndex = grdRules.CurrentCell.Column.DisplayIndex;
        }

        private void ProtocolSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            isDataChanged = true;
        }

        private void grdRules_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if(colIndex == 2 || colIndex == 3)
            {
                // Input that holds a non-digit is marked handled and dropped.
                e.Handled = HasNonDigit(e.Text);
            }            
        }
        private static bool HasNonDigit(string text)
        {
            // Matches any character other than the ASCII digits 0 to 9, so "8a" returns true,
            // while "80" and an empty string return false.
            Regex rePattern = new Regex("[^0-9]");
            return rePattern.IsMatch(text);
        }
        private void grdRules_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key press in the grid, even a navigation key, marks the rules as changed.
            isDataChanged = true;
            if(colIndex == 2 || colIndex == 3)
            {
                // Space and Ctrl+V are blocked in the port columns, because the text they insert
                // does not pass through the digit check in grdRules_PreviewTextInput.
                if(e.Key == Key.Space)
                {
                    e.Handled = true;
                }
                if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {                    
                    e.Handled = true;
                }
            }
        }

        private void Port_Forwaring_Rules_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // colIndex is -1 while no cell is being edited, so Insert and Delete do not act on
            // the rules during an edit.
            if (e.Key == Key.Insert && colIndex == -1)
            {
                // The key event args are passed as the RoutedEventArgs, and both click handlers
                // ignore their arguments.
                btnAddRule_Click(sender, e);
            }
            if (e.Key == Key.Delete && colIndex == -1)
            {
                btnDelRule_Click(sender, e);
            }
        }
        
    }
}
