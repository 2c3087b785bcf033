/*
 * Hosts four device panels and shows one at a time in grddevicessettings, picked by the selected
 * tab's name. The constructor links the serial port and GPS panels through each other's events, so
 * a port choice in one refreshes the other's list. loadValues hands the same document to all four
 * panels. updateChanges skips the camera panel because Camera writes its flag as soon as it is
 * toggled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;



namespace DuOS_Configuration_Tool
{

    public partial class DevicesSettings : UserControl
    {
        private Camera camera;
        private GamepadWindow gamepad;
        private HwGPS gps;
        private SerialComPort serialport;
        


        public DevicesSettings(MainWindow mainWindow)
        {
            InitializeComponent();
            camera = new Camera(mainWindow);
            gamepad = new GamepadWindow(mainWindow);
            gps = new HwGPS(mainWindow);
            serialport = new SerialComPort(mainWindow);
            // Each panel's change event triggers the other's list rebuild, so one port cannot be
            // offered to both.
            serialport.SerialSelectionChanged += gps.SerialSelectionChanged;
            gps.GpsSelectionChanged += serialport.GpsSelectionChanged;
        }



        public void loadValues(XmlDocument doc)
        {
            camera.loadValues(doc);
            gamepad.loadValues(doc);
            gps.loadValues(doc);
            serialport.loadValues(doc);
        }

        
       

        public void updateChanges()
        {
            gamepad.updateChanges();
            gps.updateChanges();
            serialport.updateChanges();
        }



        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


            // Goes by the TabItem's Name; a tab named none of the four cases leaves the grid as it
            // is.
            switch (((sender as TabControl).SelectedItem as TabItem).Name)
            {
                   
                

                case "Camera":
                    // The Contains guard stops a reselected tab from adding its panel twice;
                    // Remove on a panel not in the grid does nothing.
                    if (!grddevicessettings.Children.Contains(camera))
                    {
                        grddevicessettings.Children.Add(camera);
                        grddevicessettings.Children.Remove(gamepad);
                        grddevicessettings.Children.Remove(gps);
                        grddevicessettings.Children.Remove(serialport);
                    }
                    break;
                case "Gamepad":
                    if (!grddevicessettings.Children.Contains(gamepad))
                    {
                        grddevicessettings.Children.Add(gamepad);
                        grddevicessettings.Children.Remove(camera);
                        grddevicessettings.Children.Remove(gps);
                        grddevicessettings.Children.Remove(serialport);
                    }
                    break;
                case "GPS":
                    if (!grddevicessettings.Children.Contains(gps))
                    {
                        // The GPS group box is set back to 120 high each time its tab is shown.
                        gps.GPSgroupBox.Height = 120;
                        grddevicessettings.Children.Add(gps);
                        grddevicessettings.Children.Remove(camera);
                        grddevicessettings.Children.Remove(serialport);
                        grddevicessettings.Children.Remove(gamepad);
                    }
    
                    break;
                case "SerialPort":
                    if (!grddevicessettings.Children.Contains(serialport))
                    {
                        grddevicessettings.Children.Add(serialport);
                        grddevicessettings.Children.Remove(camera);
                        grddevicessettings.Children.Remove(gps);
                        grddevicessettings.Children.Remove(gamepad);
                    }
                    break;


            }
        }
        
    }   
}
