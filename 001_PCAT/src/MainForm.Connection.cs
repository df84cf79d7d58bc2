/*
 * Connects the form to an Osprey device on a virtual COM port and to a pressure gauge on a
 * hardware COM port, then enables or resets each tab's controls to match what answered. An Osprey
 * selection probes the firmware reply for "CSS", records the device type, serial number and
 * locale, checks for MCA channels, and fans out to the per-tab Set...OnOspreyConnected methods. A
 * gauge selection configures and opens its port, polls for a model up to three times, and loads
 * its modules. Both flows share _serialPort with the advanced-tab background thread, so that
 * thread is stopped before a probe and restarted after the port is closed. SetTestControlStates
 * locks the whole form during a test and unlocks it afterwards.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.IO;
using PCAT.Logging;
using PCAT.Properties;
using PCAT.PressureGauge;
using PCAT.Settings;
using PCAT.UI;
using PCAT.Utilities;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ToolTip = System.Windows.Forms.ToolTip;

namespace PCAT
{
	public partial class MainForm : Form
	{
        /// <summary>
        /// Builds chart tooltips for data points on three series only, matched by lower-cased name.
        /// For example, a point in series "ActOsp" with Y value 12.5 shows "Osprey Measured
        /// Reading:\t12.5". Points in any other series keep the default text.
        /// </summary>
        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if ((e.HitTestResult.ChartElementType == ChartElementType.DataPoint))
            {
                string seriesName = e.HitTestResult.Series.Name.ToLower();
                if (seriesName == "data" || seriesName == "actosp" || seriesName == "readingosp")
                {
                    string label = seriesName == "data"? "Expected Reading" : seriesName == "actosp" ? "Osprey Measured Reading" : "Osprey Live Reading";
                    var datapoint = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex];
                    e.Text = string.Format(label + ":\t{0}", datapoint.YValues[0]);
                }
            }
        }
		/// <summary>
		/// Rebuilds the Osprey port list from the virtual COM ports present each time the box is
		/// clicked. The typed or selected text is saved first and put back afterwards, even if that
		/// port is no longer listed.
		/// </summary>
		private void OnOspreyComPortClicked( object sender, EventArgs args )
		{
			string selectedPort = _ospreyComPort.Text;
			_ospreyComPort.Items.Clear( );
			foreach ( SerialPortInformation info in SerialPortInformation.GetInformation( ).Where( x => x.Type == SerialPortType.Vcp ) )
			{
				_ospreyComPort.Items.Add( info.FriendlyName );
			}
			_ospreyComPort.Text = selectedPort;
		}

		/// <summary>
		/// Probes the chosen port for an Osprey and sets the whole form to connected or
		/// disconnected. The advanced-tab thread is stopped first so it does not hold the port
		/// during the probe. A blank name, or a name that is no longer a virtual COM port, returns
		/// before the wait dialog is shown; the second case also empties the port list.
		/// </summary>
		private void _ospreyComPort_SelectionChangeCommitted( object sender, EventArgs args )
		{
			_ospreyConnectionImage.Image = Images.NotConnected;

			if ( _advancedTabSerialThread.Running )
			{
                _advancedTabSerialThread.Stop( );
			}

			string portName = _ospreyComPort.Text;
			if ( string.IsNullOrEmpty( portName ) )
			{
				return;
			}

			if ( SerialPortInformation.FindPort( portName, SerialPortType.Vcp ) == null )
			{
				_ospreyComPort.Items.Clear( );
				return;
			}
			WaitIndicator wait = new WaitIndicator();
			WaitDialogShow(wait, "Connecting to Device");
			
			// The port is closed before its name is changed, because SerialPort does not allow
			// renaming an open port.
			_serialPort.Close( );
			_serialPort.PortName = portName;
			try
			{
				_serialPort.Open( );
				_serialPort.WriteLine(Commands_Osprey.Osprey_Firmware_Version);
				string response = OspreyCommandHelper.ReadResponse( _serialPort, 1000 ).ToUpper( ).Trim( );
				// The first reply is upper-cased and trimmed before the "CSS" check. The retry
				// waits a second, sends the request again and upper-cases its reply too.
				if (!response.Contains("CSS"))
				{
					Thread.Sleep(1000);
					_serialPort.WriteLine(Commands_Osprey.Osprey_Firmware_Version);
					ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, Commands_Osprey.Osprey_Firmware_Version);
					response = OspreyCommandHelper.ReadResponse(_serialPort, 1000).ToUpper();
					if (!string.IsNullOrEmpty(response))
                    {
						ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
					}
				}

				// A reply containing "CSS" counts as a connected Osprey. A reply that also
				// contains Strings.Titania1 marks a PL4; any other "CSS" reply marks a PL5.
				if (response.Contains("CSS"))
				{
					_deviceConnected = true;
					if (response.Contains(Strings.Titania1))
					{
						_connectedDeviceType = Strings.OspreyPL4;
					}
					else
					{
						_connectedDeviceType = Strings.OspreyPL5;
					}
					_selectedDevicePort = portName;

					bool internetConnected = Connectivity.InternetAvailable;
					_ospreyConnectionImage.Image = Images.Connected;

					// The tabs are enabled before the per-tab setup runs. The unit-tab setup may
					// send a command and close the port in factory mode, and any exception it
					// throws lands in the catch below.
					foreach (TabPage tabPage in _tabControl.TabPages)
					{
						tabPage.Enabled = true;
					}

					SetOspreyTabControlsOnOspreyConnected();
					SetUnitTabControlsOnOspreyConnected(internetConnected);
					SetAdvancedTabControlsOnOspreyConnected();
					SetPanelTestTabControlsOnOspreyConnected();
					SetFinalTestTabControlsOnOspreyConnected();
					SetReturnsTestTabControlsOnOspreyConnected();

					// The serial number is stored before the later logging and queries, because
					// they read _selectedSerialNumber.
					SetDeviceSerialNumber( Osprey.GetSerialNumberFromResponse( response ) );

					string firmwareVersion = Osprey.GetFirmwareVersionFromResponse(response);
					DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, firmwareVersion);
					ScreenLogger.WriteLine("Osprey Unit {0} connected", _selectedSerialNumber);
					ScreenLogger.WriteLine("Firmware Version: {0}", firmwareVersion.Trim());

					// An MCA counts as connected if the Talon check passes on channel 2 or channel
					// 3. Channel 3 is queried only when channel 2 fails. With no MCA, the sensor
					// list is emptied so stale channels cannot be picked.
					bool mcaConnected = IsTalonDevice(Commands_Osprey.Osprey_Cal_Info_Ch2, false) || IsTalonDevice(Commands_Osprey.Osprey_Cal_Info_Ch3, false);

					SetMcaTabControlsOnOspreyConnected(mcaConnected);

					if (!mcaConnected)
					{
						_mcaSensorComboBox.Items.Clear();
					}

					_mcaConnectedImage.Image = mcaConnected ? Images.Connected : Images.NotConnected;

					string selectedLocale = OspreyCommandHelper.GetLocale(_serialPort, _selectedSerialNumber);

					ScreenLogger.WriteLine("Device's Locale={0}", selectedLocale);
					DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Device's Locale={0}", selectedLocale);

					SetSelectedLocale(selectedLocale);

					// The firmware version is checked only when factory mode is active for this
					// machine's fingerprint.
					if (ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint))
					{
						CheckFirmwareVersion(firmwareVersion, _connectedDeviceType);
					}

					GetConnectedDeviceChannelInformation();
					FillMcaChannelDropDown();

					_panelSerialNumber.Focus();

					// Earlier steps, such as the factory-mode sensor query, can leave the port
					// closed, so it is reopened before the unit-info request.
					if (!_serialPort.IsOpen)
					{
						_serialPort.Open();
					}

					DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Commands_Osprey.Osprey_Unit_Info);

					_serialPort.WriteLine(Commands_Osprey.Osprey_Unit_Info);

					response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
					if (!string.IsNullOrEmpty(response))
					{
						DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, response.Trim());
					}
				}
				else
				{
					// A device that does not answer resets the shared connection state through
					// DeviceDisconnected. The panel and unit buttons are then turned off
					// explicitly.
					DeviceDisconnected( );

					_ospreyConnectionImage.Image = Images.NotConnected;
					_panelSetSerialNumber.Enabled = false;
					_panelTestPanelButton.Enabled = false;
					_unitFactoryModeOffButton.Enabled = false;
					_unitFactoryModeOnButton.Enabled = false;
					_unitTestReadButton.Enabled = false;
					_unitUnitOffButton.Enabled = false;
					_panelFullSelfTest.Enabled = false;
					_unitFullSelfTestButton.Enabled = false;
					_unitTestOrientationButton.Enabled = false;
					_unitOrientationCalButton.Enabled = false;

					lblTestSerial.Text = string.Empty;

					ScreenLogger.WriteLine( Strings.GeneralOspreyNotResponding );
				}

				// The port is released before the advanced thread restarts, so that thread can
				// open the same COM port. The thread starts again only if the advanced tab is
				// showing.
				_serialPort.Close( );

				if ( IsAdvancedTabSelected( ) )
				{
					_advancedTabSerialThread.Start( _selectedDevicePort, ApplicationSettingsManager.Instance.OspreyBaudRate, _selectedSerialNumber );
				}
			}
			catch ( Exception e )
			{
				_logger.Error(Strings.GeneralInitialisePortError, e);
				MessageBoxes.ErrorBox( Strings.GeneralInitialisePortError );
				WaitDialogClose(wait);
			}

            _serialPort.Close();
            WaitDialogClose(wait);
		}

		/// <summary>
		/// Selects the locale in both the final and returns combo boxes, matched
		/// case-insensitively. The index found in the final box is also applied to the returns box,
		/// so both must list the same locales in the same order. If nothing matches, both
		/// selections stay unchanged; if several entries match, the last one wins.
		/// </summary>
		private void SetSelectedLocale( string locale )
		{
			for ( int i = 0; i < _finalLocaleComboBox.Items.Count; i++ )
			{
				if (String.Compare( _finalLocaleComboBox.Items [ i ].ToString( ), locale, true ) == 0 )
				{
					_finalLocaleComboBox.SelectedIndex = i;
					_returnsLocaleComboBox.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Enables the final-test controls and resets their result images to failed. The test-read
		/// button then follows the gauge state. Cal-and-test is switched on only for a gauge that
		/// supports pressure control and switched off with no gauge. With a gauge that cannot
		/// control pressure, it keeps its previous state.
		/// </summary>
		private void SetFinalTestTabControlsOnOspreyConnected( )
		{
			_finalConfigureSettingsButton.Enabled = true;
			_finalFactoryModeOffButton.Enabled = true;
			_finalFullSelfTestButton.Enabled = true;
			_finalGPSTestButton.Enabled = true;
			_finalFullSelfTestImage.Image = Images.TestFailed;
			_finalHighCalButton.Enabled = true;
			_finalHighCalTextBox.Text = string.Empty;
			_finalHighCalTextBox.Enabled = true;
			_finalHighCalUnit.Enabled = true;
			_finalLocaleComboBox.Enabled = true;
			_finalNewBatteryButton.Enabled = true;
			_finalOrientationCalButton.Enabled = true;
			_finalOrientationCalImage.Image = Images.TestFailed;
			_finalTestReadButton.Enabled = true;
			_finalCalLowButton.Enabled = true;
			_finalClearErrorLogButton.Enabled = true;
			_finalFactoryModeOnButton.Enabled = true;
			_finalPowerDownButton.Enabled = true;
			_finalSerialPortReconnectButton.Enabled = true;

			// This overrides the unconditional enable a few lines above, so test reads need a
			// gauge.
			_finalTestReadButton.Enabled = _gaugeConnected;

			if ( _gaugeConnected )
			{
				if ( _gaugeModel.SupportsPressureControl( ) )
				{
					_finalCalAndTestButton.Enabled = true;
					_finalTestReadButton.Enabled = true;
				}
			}
			else
			{
				_finalCalAndTestButton.Enabled = false;
			}
		}

		/// <summary>
		/// Enables the returns-test controls and resets their images to failed. The two test-read
		/// buttons follow _gaugeConnected. Cal-and-test is enabled unconditionally first, then
		/// turned off only when no gauge is connected, so a gauge without pressure control leaves
		/// it enabled.
		/// </summary>
		private void SetReturnsTestTabControlsOnOspreyConnected( )
		{
			_returnsFactoryModeOnButton.Enabled = true;
			_returnsTestGPSButton.Enabled = true;
			_returnsCurrentTestsButton.Enabled = true;
			_returnsViewErrorLogButton.Enabled = true;
			_returnsClearErrorLogButton1.Enabled = true;
			_returnsOrientationCalButton.Enabled = true;
			_returnsOrientationCalImage.Image = Images.TestFailed;
			_returnsFullSelfTestWithMcaButton.Enabled = true;
			_returnsFullSelfTestWithMCAImage.Image = Images.TestFailed;
			_returnsSerialPortReconnectButton.Enabled = true;
			_returnsTestReadImage1.Image = Images.TestFailed;
			_returnsCalLowButton.Enabled = true;
			_returnsCalAndTestButton.Enabled = true;
			_returnsCalAndTestImage.Image = Images.TestFailed;
			_returnsHighCalButton.Enabled = true;
			_returnsHighCalTextBox.Text = string.Empty;
			_returnsHighCalTextBox.Enabled = true;
			_returnsTestReadButton2.Enabled = true;
			_returnsTestReadImage2.Image = Images.TestFailed;
			_returnsLocaleComboBox.Enabled = true;
			_returnsConfigureSettingsButton.Enabled = true;
			_returnsNewBatteryButton.Enabled = true;
			_returnsClearErrorLogButton2.Enabled = true;
			_returnsFactoryModeOffButton.Enabled = true;
			_returnsResetBatteryFlagButton.Enabled = true;
			_returnsDonorSensorWipeButton.Enabled = true;

			_returnsTestReadButton1.Enabled = _gaugeConnected;
			_returnsTestReadButton2.Enabled = _gaugeConnected;

            _returnsFullSelfTestWithoutMcaButton.Enabled = true;
            _returnsFullSelfTestWithoutMCAImage.Image = Images.TestFailed;

            if (_gaugeConnected)
            {
                if (_gaugeModel.SupportsPressureControl())
				{
					_returnsCalAndTestButton.Enabled = true;
					_returnsTestReadButton1.Enabled = true;
					_returnsTestReadButton2.Enabled = true;
				}
			}
			else
			{
				_returnsCalAndTestButton.Enabled = false;
				_returnsTestReadButton1.Enabled = false;
				_returnsTestReadButton2.Enabled = false;
			}
		}

		/// <summary>
		/// Rebuilds the gauge port list from hardware COM ports only, keeping the current text as
		/// the Osprey list does.
		/// </summary>
		private void OnGaugeComPortClicked( object sender, EventArgs args )
		{
			string selectedPort = _gaugeComPort.Text;
			_gaugeComPort.Items.Clear( );
			foreach ( SerialPortInformation info in SerialPortInformation.GetInformation( ).Where( x => x.Type == SerialPortType.Hardware ) )
			{
				_gaugeComPort.Items.Add( info.FriendlyName );
			}
			_gaugeComPort.Text = selectedPort;
		}

		/// <summary>
		/// Returns true only when the selected tab's Tag is a string equal to "advanced", ignoring
		/// case. A null or non-string Tag gives false.
		/// </summary>
		private bool IsAdvancedTabSelected( )
		{
			if ( _tabControl.SelectedTab.Tag == null || _tabControl.SelectedTab.Tag.GetType( ) != typeof( string ) )
			{
				return false;
			}
			return String.Compare( _tabControl.SelectedTab.Tag.ToString( ), "advanced", true ) == 0;
		}

		private void SetPanelTestTabControlsOnOspreyConnected( )
		{
			_panelSetSerialNumber.Enabled = true;
			_panelSerialNumber.Text = string.Empty;
			_panelFullSelfTest.Enabled = true;
			_panelFullTestResultImage.Image = Images.TestFailed;
			_panelTestPanelButton.Enabled = true;
			_panelFactoryModeOnButton.Enabled = true;
			_panelSerialPortReconnectButton.Enabled = true;
		}

		/// <summary>
		/// Resets the unit-tab controls; test read needs a connected gauge. In factory mode it also
		/// asks the device for its sensor status. Any reply without "INVALID COMMAND", an empty one
		/// included, is taken as sensor-configuration firmware. That clears the screen log and
		/// shows the sensor configuration group.
		/// </summary>
		private void SetUnitTabControlsOnOspreyConnected( bool internetConnected )
		{
			_unitTestOrientationButton.Enabled = true;
			_unitTestOrientationImage.Image = Images.TestFailed;
			_unitOrientationCalButton.Enabled = true;
			_unitOrientationCalImage.Image = Images.TestFailed;
			_unitFullSelfTestButton.Enabled = true;
			_unitSelfTestImage.Image = Images.TestFailed;
			_unitTestReadButton.Enabled = _gaugeConnected;
			_unitTestReadImage.Image = Images.TestFailed;
			_unitFactoryModeOnButton.Enabled = true;
			_unitFactoryModeOffButton.Enabled = true;
			_unitUnitOffButton.Enabled = true;

			_unitSensorReadButton.Enabled = true;
			_unitSensorSetButton.Enabled = false;
			_unitSensorList.Enabled = true;

			if (ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint))
			{
				try
				{
					if (!_serialPort.IsOpen)
					{
						_serialPort.Open();
					}

					string command = Commands_Osprey.GetSensorStat;

					_serialPort.WriteLine(command);
					ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

					string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
					ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

					if (!response.ToUpper().Contains("INVALID COMMAND"))
					{
						ScreenLogger.Clear();
						ScreenLogger.WriteLine("Sensor configuration firmware detected; PCAT's normal operations will be limited");

						_sensorConfigGroupBox.Visible = true;
						_sensorConfigGroupBox.Enabled = true;
					}
				}
				finally
				{
					// The port is closed here whether or not the query succeeds. An exception
					// still propagates to the caller after the close.
					_serialPort.Close();
				}
			}
		}

		/// <summary>
		/// Puts the MCA tab into its initial state. Only the MCA serial-number box depends on
		/// mcaConnected; the sensor list and action buttons stay disabled, and the result images
		/// are shown as failed.
		/// </summary>
		private void SetMcaTabControlsOnOspreyConnected( bool mcaConnected )
		{
			_mcaSerialNumberTextBox.Text = string.Empty;
			_mcaSerialNumberTextBox.Enabled = mcaConnected;
			_mcaSensorComboBox.Enabled = false;
			_mcaZeroOffsetButton.Enabled = false;
			_mcaCustomerCalLowButton.Enabled = false;
			_mcaProductionCalLowButton.Enabled = false;
			_mcaCalHighButton.Enabled = false;
			_mcaHighCalPressureTextBox.Text = string.Empty;
			_mcaSelfTestImage.Enabled = true;
			_mcaSelfTestImage.Visible = true;
			_mcaSelfTestImage.Image = Images.TestFailed;
			_mcaOrientationCalButton.Enabled = false;
			_mcaOrientationCalImage.Enabled = true;
			_mcaOrientationCalImage.Visible = true;
			_mcaOrientationCalImage.Image = Images.TestFailed;
			_mcaSelfTestButton.Enabled = false;
		}

		private void SetOspreyTabControlsOnOspreyConnected( )
		{
			_ospreyGetBatteryLevelButton.Enabled = true;
			_ospreyNewBatteryButton.Enabled = true;
			_ospreyInstantReadButton.Enabled = true;
			_ospreyPowerDownButton.Enabled = true;
			_ospreyZeroOffsetButton.Enabled = true;
			_ospreyCalLowButton.Enabled = true;
			_ospreyCalHighButton.Enabled = true;
			_ospreyHighCalPressureTextBox.Enabled = true;
			_ospreyHighCalPressureTextBox.Text = string.Empty;
			_ospreyDownloadDataButton.Enabled = true;
			_ospreyDownloadFrom.Enabled = true;
			_ospreyDownloadTo.Enabled = true;
			_ospreyFactoryModeOnButton.Enabled = true;
			_ospreyFactoryModeOffButton.Enabled = true;
		}

		private void SetAdvancedTabControlsOnOspreyConnected( )
		{
			_advancedCommandTextBox.Text = string.Empty;
		}


		private void _clearConsoleButton_Click( object sender, EventArgs args )
		{
			_consoleTextBox.Clear( );
		}

		#region DeviceConnection
		
		/// <summary>
		/// Sets the displayed serial number through Invoke when called off the UI thread. The field
		/// is written under _selectedSerialNumberLocker because other threads read it.
		/// </summary>
		private void SetDeviceSerialNumber( string serialNumber )
		{
			if ( _connectedSerialNumberTextBox.InvokeRequired )
			{
				_connectedSerialNumberTextBox.Invoke( new TextBoxSetTextDelegate( ( c, t ) => { c.Text = t; } ), _connectedSerialNumberTextBox, serialNumber );
			}
			else
			{
				_connectedSerialNumberTextBox.Text = serialNumber;
			}

			lock ( _selectedSerialNumberLocker )
			{
				_selectedSerialNumber = serialNumber;
			}
		}
		
		/// <summary>
		/// Clears every piece of connection state: the flag, the port list, the selected port, the
		/// serial number and both connection images. It then reinitialises the controls. UI changes
		/// go through Invoke on each control, which runs synchronously whether or not the caller is
		/// on the UI thread.
		/// </summary>
		private void DeviceDisconnected( )
		{
			_deviceConnected = false;
			_ospreyComPort.Invoke( new Action<ComboBox>( control => control.Items.Clear( ) ), _ospreyComPort );

			lock ( _selectedDevicePort )
			{
				_selectedDevicePort = string.Empty;
			}

			_connectedSerialNumberTextBox.Invoke( new TextBoxClearDelegate( control => control.Clear( ) ), _connectedSerialNumberTextBox );

			lock ( _selectedSerialNumberLocker )
			{
				_selectedSerialNumber = string.Empty;
			}

			_ospreyConnectionImage.Invoke( new Action<PictureBox>( p => { p.Image = Images.NotConnected; } ), _ospreyConnectionImage );

			_mcaConnectedImage.Invoke( new Action<PictureBox>( p => { p.Image = Images.NotConnected; } ), _mcaConnectedImage );

			InitialisePCATControls( );
		}

		private void _ospreyConnectionImage_Click( object sender, EventArgs args )
		{
		}
		#endregion DeviceConnection

		/// <summary>
		/// Starts the advanced-tab serial thread when the "advanced" tab is being selected and
		/// stops it for any other tab. The Tag is compared case-sensitively here, unlike
		/// IsAdvancedTabSelected. With no device port recorded, the advanced tab opens but the
		/// thread is not started.
		/// </summary>
		private void _tabControl_Selecting( object sender, TabControlCancelEventArgs args )
		{
			if ( args.TabPage == null )
			{
				return;
			}
			string tabName = args.TabPage.Tag != null ? args.TabPage.Tag.ToString() : string.Empty;

			if ( tabName == "advanced" )
			{
				if ( String.IsNullOrEmpty( _selectedDevicePort ) )
				{
					return;
				}
				// Both the form's port and the thread's port are closed first so the thread can
				// open the COM port itself.
				_serialPort.Close( );
				_threadPort.Close( );
				_advancedTabSerialThread.Start(_selectedDevicePort, ApplicationSettingsManager.Instance.OspreyBaudRate, _selectedSerialNumber);
			}
			else
			{
                _advancedTabSerialThread.Stop( );
			}
		}

		private void InitialiseToolTips( )
		{
			_toolTip.SetToolTip( _panelSetSerialNumber, ToolTips.PanelSetSerialNumberButton );
			_toolTip.SetToolTip( _panelSerialNumber, ToolTips.PanelSetSerialNumberTextBox );
			_toolTip.SetToolTip( _panelTestPanelButton, ToolTips.PanelTestPanelButton );
			_toolTip.SetToolTip( _panelFullSelfTest, ToolTips.PanelFullSelfTestButton );
			_toolTip.SetToolTip( _unitUnitOffButton, ToolTips.UnitUnitOff );
			_toolTip.SetToolTip( _unitFactoryModeOnButton, ToolTips.UnitFactoryModeOn );
			_toolTip.SetToolTip( _ospreyGetBatteryLevelButton, ToolTips.OspreyGetBatteryLevelButton );
			_toolTip.SetToolTip( _ospreyNewBatteryButton, ToolTips.OspreyNewBatteryButton );
			_toolTip.SetToolTip( _ospreyInstantReadButton, ToolTips.OspreyInstantReadButton );
			_toolTip.SetToolTip( _ospreyPowerDownButton, ToolTips.OspreyPowerDownButton );
			_toolTip.SetToolTip( _ospreyZeroOffsetButton, ToolTips.OspreyZeroOffsetButton );
			_toolTip.SetToolTip( _ospreyCalLowButton, ToolTips.OspreyCalLowButton );
			_toolTip.SetToolTip( _ospreyCalHighButton, ToolTips.OspreyCalHighButton );
			_toolTip.SetToolTip( _ospreyFactoryModeOnButton, ToolTips.OspreyFactoryModeOnButton );
			_toolTip.SetToolTip( _ospreyFactoryModeOffButton, ToolTips.OspreyFactoryModeOffButton );
			_toolTip.SetToolTip( _ospreyHighCalPressureTextBox, ToolTips.OspreyHighPressureTextBox );
			_toolTip.SetToolTip( _ospreyDownloadDataButton, ToolTips.OspreyDownloadDataButton );
			_toolTip.SetToolTip( _ospreyUploadToServerButton, ToolTips.OspreyUploadToServerButton );
			_toolTip.SetToolTip( _mcaZeroOffsetButton, ToolTips.McaZeroOffsetButton );
			_toolTip.SetToolTip( _mcaCustomerCalLowButton, ToolTips.McaCalLowButton );
			_toolTip.SetToolTip( _mcaCalHighButton, ToolTips.McaCalHighButton );
			_toolTip.SetToolTip( _mcaSensorComboBox, ToolTips.McaSensorComboBox );
			_toolTip.SetToolTip( _mcaSerialNumberTextBox, ToolTips.McaSerialNumberTextBox );
			_toolTip.SetToolTip( _mcaConnectedImage, ToolTips.McaConnectedPictureBox );
		}

		#region Test Running
		/// <summary>
		/// Locks or unlocks the form around a test, marshalling all changes to the UI thread. When
		/// a test starts, every tab, both port selectors and the window's Close menu item are
		/// disabled. The control to refocus is also remembered. When the test ends, tabs are
		/// re-enabled only if a device is connected, the Close item is restored, and the remembered
		/// control gets focus once before being cleared.
		/// </summary>
		private void SetTestControlStates( bool testRunning = false, Control focusedControl = null )
		{
			if ( testRunning )
			{
				Invoke( new Action( ( ) =>
				{
					foreach ( TabPage p in _tabControl.TabPages )
					{
						p.Enabled = false;
					}

					_ospreyComPort.Enabled = _gaugeComPort.Enabled = false;

					// The Close item is set with the literal flag here and restored with
					// Win32.MF_ENABLED in the branch below.
					Win32.EnableMenuItem( Win32.GetSystemMenu( Handle, false ), Win32.SC_CLOSE, 0x0002u );

					lock ( _focusedControlLocker )
					{
						_focusedControl = focusedControl;
					}
				} ) );
			}
			else
			{
				Invoke( new Action( ( ) =>
				{
					foreach ( TabPage p in _tabControl.TabPages )
					{
						p.Enabled = _deviceConnected;
					}

					_ospreyComPort.Enabled = _gaugeComPort.Enabled = true;

					Win32.EnableMenuItem( Win32.GetSystemMenu( Handle, false ), Win32.SC_CLOSE, Win32.MF_ENABLED );

					lock ( _focusedControlLocker )
					{
						if ( _focusedControl != null )
						{
							_focusedControl.Focus( );
							_focusedControl = null;
						}
					}
				} ) );
			}
		}
		#endregion Test Running

		/// <summary>
		/// Opens the chosen gauge port, identifies the gauge model and enables the gauge-dependent
		/// buttons on the other tabs. The port is always closed in the finally block, so the gauge
		/// is only held open during this probe.
		/// </summary>
		private void _gaugeComPort_SelectionChangeCommitted( object sender, EventArgs args )
		{
			WaitIndicator wait = new WaitIndicator();
			WaitDialogShow(wait, "Connecting to Gauge");

			// The model and the connected flag are reset first so that a failed or thrown
			// connection leaves them as Unknown and not connected.
			_gaugeModel = PressureGaugeModel.Unknown;
			_gaugeConnected = false;

			_gaugeModelTextBox.Clear( );
			_gaugeConnectionImage.Image = Images.NotConnected;
			_gaugeModules.Clear( );
			_gaugeModulesComboBox.Items.Clear( );

			try
			{
				// Settings are applied with the port closed: Windows-1252 text, 8 data bits, no
				// parity, one stop bit, no handshake, and lines ended by carriage return. Reads
				// time out after 2000 ms and writes after 1000 ms.
				_gaugePort.Close( );
				_gaugePort.BaudRate = ApplicationSettingsManager.Instance.PressureGaugeBaudRate;
				_gaugePort.Encoding = Encoding.GetEncoding( "Windows-1252" );
				_gaugePort.Parity = Parity.None;
				_gaugePort.DataBits = 8;
				_gaugePort.StopBits = StopBits.One;
				_gaugePort.Handshake = Handshake.None;
				_gaugePort.NewLine = "\r";
				_gaugePort.ReadTimeout = 2000;
				_gaugePort.WriteTimeout = 1000;
				_gaugePort.PortName = _gaugeComPort.Text;
				_gaugePort.Open( );

				// Tries at most three times, keeping the last answer. For example, if the first
				// call returns Unknown and the second returns a model, the loop stops after two
				// calls with that model.
				for ( int i = 0; i < 3; i++ )
				{
					if ( ( _gaugeModel = PressureGaugeHelper.GetGaugeVersion( _gaugePort ) ) != PressureGaugeModel.Unknown )
					{
						break;
					}
				}

				if ( _gaugeModel != PressureGaugeModel.Unknown )
				{
					_gaugeConnected = true;

					_gaugeConnectionImage.Image = Images.Connected;
					_gaugeModelTextBox.Text = _gaugeModel.ToString( );

					bool controllable = _gaugeModel.SupportsPressureControl( );

					// Test buttons on other tabs are enabled only if an Osprey is already
					// connected. Cal-and-test buttons also need pressure control. The MCA buttons
					// additionally need ConfirmTalonSerial to accept the serial-number text.
					if ( _deviceConnected )
					{
						_unitTestReadButton.Enabled = true;
						_finalCalAndTestButton.Enabled = controllable;
						_finalTestReadButton.Enabled = true;
						_returnsCalAndTestButton.Enabled = controllable;
						_returnsTestReadButton1.Enabled = true;
						_returnsTestReadButton2.Enabled = true;

						if ( ConfirmTalonSerial( _mcaSerialNumberTextBox.Text ) )
						{
							_mcaCalAndTestButton.Enabled = controllable;
							_mcaTestReadButton.Enabled = true;
						}
					}

					// The module list must be filled before the unit is set, because the module
					// count passed below is read from the combo box.
					GetModules( );
					FillGaugeModuleComboBox( );

					_pressureGaugeZeroOutputPressureToolStripMenuItem.Enabled = _gaugeModel.SupportsPressureControl( );

					_pressureGaugeTareModules.Enabled = true;

					PressureGaugeHelper.SetUnitOfMeasurementForAllModules( _gaugePort, _gaugeModel, _gaugeModulesComboBox.Items.Count, ApplicationSettingsManager.Instance.SelectedUnitOfMeasurement );

					ScreenLogger.WriteLine( "Pressure gauge is connected and ready" );
					ScreenLogger.WriteLine( "Pressure gauge unit of measurement set to: {0}", ApplicationSettingsManager.Instance.SelectedUnitOfMeasurement.GetAbbreviation( ) );
				}
				else
				{
					_gaugeConnected = false;

					_gaugeModelTextBox.Clear( );
					_gaugeModulesComboBox.Items.Clear( );

					_gaugeConnectionImage.Image = Images.NotConnected;
					_pressureGaugeZeroOutputPressureToolStripMenuItem.Enabled = false;
					_mcaTestReadButton.Enabled = false;
					_mcaCalAndTestButton.Enabled = false;
					_finalCalAndTestButton.Enabled = false;
					_unitTestReadButton.Enabled = false;
					_returnsCalAndTestButton.Enabled = false;
					_returnsTestReadButton1.Enabled = false;
					_returnsTestReadButton2.Enabled = false;

					string errorMessage = "Pressure gauge is not responding on selected port";

					MessageBoxes.ErrorBox( errorMessage );
					ScreenLogger.WriteLine( errorMessage );
				}
			}
			catch ( Exception e )
			{
				MessageBoxes.ErrorBox( Strings.GaugePortError );
				_logger.Error(Strings.GaugePortError, e);
			}
			finally
			{
				_gaugePort.Close( );
				WaitDialogClose(wait);
			}
		}

		/// <summary>
		/// Copies _gaugeModules into the combo box and selects the first module. With no modules,
		/// the box stays empty with no selection.
		/// </summary>
		private void FillGaugeModuleComboBox( )
		{
			_gaugeModulesComboBox.Items.Clear( );
			foreach ( GaugeModule module in _gaugeModules )
			{
				_gaugeModulesComboBox.Items.Add( module );
			}
			if ( _gaugeModulesComboBox.Items.Count > 0 )
			{
				_gaugeModulesComboBox.SelectedIndex = 0;
			}
        }
    }
}
