using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PCAT
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._pcatMenu = new System.Windows.Forms.MenuStrip();
            this._fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._fileSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._fileExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pressureGaugeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pressureGaugeZeroOutputPressureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pressureGaugeTareModules = new System.Windows.Forms.ToolStripMenuItem();
            this._helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._helpAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pressureGaugeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._threadPort = new System.IO.Ports.SerialPort(this.components);
            this._gaugePort = new System.IO.Ports.SerialPort(this.components);
            this.listboxContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sendToManyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._serialPort = new System.IO.Ports.SerialPort(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableValidationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._advancedTab = new System.Windows.Forms.TabPage();
            this._advancedCommandTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._unitTab = new System.Windows.Forms.TabPage();
            this._sensorConfigGroupBox = new System.Windows.Forms.GroupBox();
            this._unitSensorList = new System.Windows.Forms.ComboBox();
            this._unitSensorReadButton = new System.Windows.Forms.Button();
            this._unitSensorSetButton = new System.Windows.Forms.Button();
            this.OtherCommandsGroupBox = new System.Windows.Forms.GroupBox();
            this._unitUnitOffButton = new System.Windows.Forms.Button();
            this._unitFactoryModeOffButton = new System.Windows.Forms.Button();
            this._unitFactoryModeOnButton = new System.Windows.Forms.Button();
            this.TestCommandsGroupBox = new System.Windows.Forms.GroupBox();
            this._unitOrientationCalImage = new System.Windows.Forms.PictureBox();
            this._unitOrientationCalButton = new System.Windows.Forms.Button();
            this._unitTestOrientationImage = new System.Windows.Forms.PictureBox();
            this._unitTestOrientationButton = new System.Windows.Forms.Button();
            this._unitSelfTestImage = new System.Windows.Forms.PictureBox();
            this._unitFullSelfTestButton = new System.Windows.Forms.Button();
            this._unitTestReadImage = new System.Windows.Forms.PictureBox();
            this._unitTestReadButton = new System.Windows.Forms.Button();
            this._panelTab = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this._panelUnitInitialisationGroupBox = new System.Windows.Forms.GroupBox();
            this._panelFactoryModeOnButton = new System.Windows.Forms.Button();
            this._panelSerialPortReconnectButton = new System.Windows.Forms.Button();
            this._panelSetSerialNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.lblSerialNo = new System.Windows.Forms.Label();
            this._panelSerialNumber = new System.Windows.Forms.TextBox();
            this._panelSetSerialNumber = new System.Windows.Forms.Button();
            this.lblTestSerial = new System.Windows.Forms.Label();
            this._panelFullTestGroupBox = new System.Windows.Forms.GroupBox();
            this._panelFullTestResultImage = new System.Windows.Forms.PictureBox();
            this._panelFullSelfTest = new System.Windows.Forms.Button();
            this._panelPowerTestGroupBox = new System.Windows.Forms.GroupBox();
            this._panelTestPanelButton = new System.Windows.Forms.Button();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._ospreyTab = new System.Windows.Forms.TabPage();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this._ospreyFactoryModeOffButton = new System.Windows.Forms.Button();
            this._ospreyFactoryModeOnButton = new System.Windows.Forms.Button();
            this.lblPressurePortName = new System.Windows.Forms.Label();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.labelUploadTipCustPage = new System.Windows.Forms.Label();
            this._ospreyUploadToServerButton = new System.Windows.Forms.Button();
            this._ospreyDownloadDataButton = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this._ospreyDownloadTo = new System.Windows.Forms.DateTimePicker();
            this._ospreyDownloadFrom = new System.Windows.Forms.DateTimePicker();
            this.lblCustSerial = new System.Windows.Forms.Label();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this._ospreyHighPressureUnitLabel = new System.Windows.Forms.Label();
            this._ospreyHighCalPressureTextBox = new System.Windows.Forms.TextBox();
            this._ospreyCalLowButton = new System.Windows.Forms.Button();
            this._ospreyCalHighButton = new System.Windows.Forms.Button();
            this._ospreyZeroOffsetButton = new System.Windows.Forms.Button();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this._ospreyPowerDownButton = new System.Windows.Forms.Button();
            this._ospreyInstantReadButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this._ospreyNewBatteryButton = new System.Windows.Forms.Button();
            this._ospreyGetBatteryLevelButton = new System.Windows.Forms.Button();
            this._mcaTab = new System.Windows.Forms.TabPage();
            this._mcaConnectedImage = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this._mcaProductionCommandsGroupBox = new System.Windows.Forms.GroupBox();
            this._mcaClearMcaErrorLogButton = new System.Windows.Forms.Button();
            this._mcaProductionCalLowButton = new System.Windows.Forms.Button();
            this._mcaSelfTestButton = new System.Windows.Forms.Button();
            this._mcaCalAndTestImage = new System.Windows.Forms.PictureBox();
            this._mcaTestReadImage = new System.Windows.Forms.PictureBox();
            this._mcaOrientationCalImage = new System.Windows.Forms.PictureBox();
            this._mcaOrientationCalButton = new System.Windows.Forms.Button();
            this._mcaSelfTestImage = new System.Windows.Forms.PictureBox();
            this._mcaCalAndTestButton = new System.Windows.Forms.Button();
            this._mcaTestReadButton = new System.Windows.Forms.Button();
            this.lblTalonSerial = new System.Windows.Forms.Label();
            this._mcaCommandsGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this._ospreyMcaHighPressureUnitLabel = new System.Windows.Forms.Label();
            this._mcaHighCalPressureTextBox = new System.Windows.Forms.TextBox();
            this._mcaCustomerCalLowButton = new System.Windows.Forms.Button();
            this._mcaCalHighButton = new System.Windows.Forms.Button();
            this._mcaZeroOffsetButton = new System.Windows.Forms.Button();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this._mcaSerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this._mcaReadPressureButton = new System.Windows.Forms.Button();
            this._finalTestTab = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._finaUnitInitialisationGroupBox = new System.Windows.Forms.GroupBox();
            this._finalPowerDownButton = new System.Windows.Forms.Button();
            this._finalFactoryModeOnButton = new System.Windows.Forms.Button();
            this._finalSerialPortReconnectButton = new System.Windows.Forms.Button();
            this._finalConfigurationGroupBox = new System.Windows.Forms.GroupBox();
            this._finalClearErrorLogButton = new System.Windows.Forms.Button();
            this._finalLocaleComboBox = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this._finalFactoryModeOffButton = new System.Windows.Forms.Button();
            this._finalConfigureSettingsButton = new System.Windows.Forms.Button();
            this._finalNewBatteryButton = new System.Windows.Forms.Button();
            this._finalSensorTestsGroupBox = new System.Windows.Forms.GroupBox();
            this._finalTestReadImage = new System.Windows.Forms.PictureBox();
            this._finalHighCalUnit = new System.Windows.Forms.Label();
            this._finalHighCalTextBox = new System.Windows.Forms.TextBox();
            this._finalTestReadButton = new System.Windows.Forms.Button();
            this._finalCalAndTestImage = new System.Windows.Forms.PictureBox();
            this._finalHighCalButton = new System.Windows.Forms.Button();
            this._finalCalAndTestButton = new System.Windows.Forms.Button();
            this._finalCalLowButton = new System.Windows.Forms.Button();
            this._finalUnitTestsGroupBox = new System.Windows.Forms.GroupBox();
            this._finalOrientationCalButton = new System.Windows.Forms.Button();
            this._finalGPSTestButton = new System.Windows.Forms.Button();
            this._finalOrientationCalImage = new System.Windows.Forms.PictureBox();
            this._finalFullSelfTestButton = new System.Windows.Forms.Button();
            this._finalFullSelfTestImage = new System.Windows.Forms.PictureBox();
            this._returnsTab = new System.Windows.Forms.TabPage();
            this._returnsOtherCommandsGroupBox = new System.Windows.Forms.GroupBox();
            this._returnsDonorSensorWipeButton = new System.Windows.Forms.Button();
            this._returnsResetBatteryFlagButton = new System.Windows.Forms.Button();
            this._returnsConfigurationSection = new System.Windows.Forms.GroupBox();
            this._returnsClearErrorLogButton2 = new System.Windows.Forms.Button();
            this._returnsLocaleComboBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this._returnsFactoryModeOffButton = new System.Windows.Forms.Button();
            this._returnsConfigureSettingsButton = new System.Windows.Forms.Button();
            this._returnsNewBatteryButton = new System.Windows.Forms.Button();
            this._returns2ndTestsSections = new System.Windows.Forms.GroupBox();
            this._returnsFullSelfTestWithoutMcaButton = new System.Windows.Forms.Button();
            this._returnsFullSelfTestWithoutMCAImage = new System.Windows.Forms.PictureBox();
            this._returnsSerialPortReconnectButton = new System.Windows.Forms.Button();
            this._returnsTestReadImage1 = new System.Windows.Forms.PictureBox();
            this._returnsTestReadButton1 = new System.Windows.Forms.Button();
            this._returnsOrientationCalButton = new System.Windows.Forms.Button();
            this._returnsOrientationCalImage = new System.Windows.Forms.PictureBox();
            this._returnsFullSelfTestWithMcaButton = new System.Windows.Forms.Button();
            this._returnsFullSelfTestWithMCAImage = new System.Windows.Forms.PictureBox();
            this._returnsCalibrationTests = new System.Windows.Forms.GroupBox();
            this._returnsTestReadImage2 = new System.Windows.Forms.PictureBox();
            this._returnsHighCalUnit = new System.Windows.Forms.Label();
            this._returnsHighCalTextBox = new System.Windows.Forms.TextBox();
            this._returnsTestReadButton2 = new System.Windows.Forms.Button();
            this._returnsCalAndTestImage = new System.Windows.Forms.PictureBox();
            this._returnsHighCalButton = new System.Windows.Forms.Button();
            this._returnsCalAndTestButton = new System.Windows.Forms.Button();
            this._returnsCalLowButton = new System.Windows.Forms.Button();
            this._returnsInitalTestsSection = new System.Windows.Forms.GroupBox();
            this._returnsClearErrorLogButton1 = new System.Windows.Forms.Button();
            this._returnsViewErrorLogButton = new System.Windows.Forms.Button();
            this._returnsCurrentTestsButton = new System.Windows.Forms.Button();
            this._returnsFactoryModeOnButton = new System.Windows.Forms.Button();
            this._returnsTestGPSButton = new System.Windows.Forms.Button();
            this._sensorCalTab = new System.Windows.Forms.TabPage();
            this.buttonClearData = new System.Windows.Forms.Button();
            this.comboSettlingDelay = new System.Windows.Forms.ComboBox();
            this.pictureCalInfo = new System.Windows.Forms.PictureBox();
            this.btnCalInfo = new System.Windows.Forms.Button();
            this.btnExportData = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Step = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Target = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OspReading = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaceReading = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StepDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaceDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Threshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboPacePressure = new System.Windows.Forms.ComboBox();
            this.btnGotoPressure = new System.Windows.Forms.Button();
            this.buttonTest = new System.Windows.Forms.Button();
            this.groupReadings = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblSensorPosition = new System.Windows.Forms.Label();
            this.lblOspreyReading = new System.Windows.Forms.Label();
            this.lblErrorReading = new System.Windows.Forms.Label();
            this.lblPACEReading = new System.Windows.Forms.Label();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.numericTolerance = new System.Windows.Forms.NumericUpDown();
            this.numericOspreyMinmum = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.numericSteps = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.numericOspreyMaximum = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSensorHeader = new System.Windows.Forms.GroupBox();
            this.comboLiveOspreyChannels = new System.Windows.Forms.ComboBox();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.comboPaceModules = new System.Windows.Forms.ComboBox();
            this.timerReadFromOsprey = new System.Windows.Forms.Timer(this.components);
            this._connectionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ospreyComPort = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this._serialLabel = new System.Windows.Forms.Label();
            this._connectedSerialNumberTextBox = new System.Windows.Forms.TextBox();
            this._gaugeComPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._gaugeConnectionImage = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this._gaugeModelTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._ospreyConnectionImage = new System.Windows.Forms.PictureBox();
            this._mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._consoleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._consoleControlLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._clearConsoleButton = new System.Windows.Forms.Button();
            this._consoleTextBox = new System.Windows.Forms.TextBox();
            this._mcaSensorComboBox = new PCAT.Controls.McaSensorComboBox();
            this._gaugeModulesComboBox = new PCAT.Controls.GaugeModulesComboBox();
            this._pcatUnitOfMeasurement = new PCAT.Controls.UnitOfMeasurementComboBox();
            this._pcatMenu.SuspendLayout();
            this.listboxContextMenu.SuspendLayout();
            this._advancedTab.SuspendLayout();
            this._unitTab.SuspendLayout();
            this._sensorConfigGroupBox.SuspendLayout();
            this.OtherCommandsGroupBox.SuspendLayout();
            this.TestCommandsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._unitOrientationCalImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitTestOrientationImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitSelfTestImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitTestReadImage)).BeginInit();
            this._panelTab.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this._panelUnitInitialisationGroupBox.SuspendLayout();
            this._panelSetSerialNumberGroupBox.SuspendLayout();
            this._panelFullTestGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panelFullTestResultImage)).BeginInit();
            this._panelPowerTestGroupBox.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._ospreyTab.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this._mcaTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mcaConnectedImage)).BeginInit();
            this._mcaProductionCommandsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mcaCalAndTestImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaTestReadImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaOrientationCalImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaSelfTestImage)).BeginInit();
            this._mcaCommandsGroupBox.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this._finalTestTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._finaUnitInitialisationGroupBox.SuspendLayout();
            this._finalConfigurationGroupBox.SuspendLayout();
            this._finalSensorTestsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._finalTestReadImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._finalCalAndTestImage)).BeginInit();
            this._finalUnitTestsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._finalOrientationCalImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._finalFullSelfTestImage)).BeginInit();
            this._returnsTab.SuspendLayout();
            this._returnsOtherCommandsGroupBox.SuspendLayout();
            this._returnsConfigurationSection.SuspendLayout();
            this._returns2ndTestsSections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._returnsTestReadImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsOrientationCalImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsFullSelfTestWithMCAImage)).BeginInit();
            this._returnsCalibrationTests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._returnsTestReadImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsCalAndTestImage)).BeginInit();
            this._returnsInitalTestsSection.SuspendLayout();
            this._sensorCalTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCalInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupReadings.SuspendLayout();
            this.groupBox31.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOspreyMinmum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOspreyMaximum)).BeginInit();
            this.groupBoxSensorHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.groupBox27.SuspendLayout();
            this._connectionsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gaugeConnectionImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ospreyConnectionImage)).BeginInit();
            this._mainTableLayoutPanel.SuspendLayout();
            this._consoleTableLayoutPanel.SuspendLayout();
            this._consoleControlLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._returnsFullSelfTestWithoutMCAImage)).BeginInit();
            this.SuspendLayout();
            // 
            // _pcatMenu
            // 
            this._pcatMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._pcatMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileToolStripMenuItem,
            this.pressureGaugeToolStripMenuItem,
            this._helpToolStripMenuItem});
            this._pcatMenu.Location = new System.Drawing.Point(0, 0);
            this._pcatMenu.Name = "_pcatMenu";
            this._pcatMenu.Size = new System.Drawing.Size(874, 24);
            this._pcatMenu.TabIndex = 2;
            this._pcatMenu.Text = "menuStrip1";
            // 
            // _fileToolStripMenuItem
            // 
            this._fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileSettingsToolStripMenuItem,
            this.toolStripSeparator1,
            this._fileExitToolStripMenuItem});
            this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
            this._fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this._fileToolStripMenuItem.Text = "&File";
            // 
            // _fileSettingsToolStripMenuItem
            // 
            this._fileSettingsToolStripMenuItem.Name = "_fileSettingsToolStripMenuItem";
            this._fileSettingsToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._fileSettingsToolStripMenuItem.Text = "&Settings";
            this._fileSettingsToolStripMenuItem.Click += new System.EventHandler(this._fileSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(113, 6);
            // 
            // _fileExitToolStripMenuItem
            // 
            this._fileExitToolStripMenuItem.Name = "_fileExitToolStripMenuItem";
            this._fileExitToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._fileExitToolStripMenuItem.Text = "E&xit";
            this._fileExitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // pressureGaugeToolStripMenuItem
            // 
            this.pressureGaugeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._pressureGaugeZeroOutputPressureToolStripMenuItem,
            this._pressureGaugeTareModules});
            this.pressureGaugeToolStripMenuItem.Name = "pressureGaugeToolStripMenuItem";
            this.pressureGaugeToolStripMenuItem.Size = new System.Drawing.Size(100, 20);
            this.pressureGaugeToolStripMenuItem.Text = "Pressure &Gauge";
            // 
            // _pressureGaugeZeroOutputPressureToolStripMenuItem
            // 
            this._pressureGaugeZeroOutputPressureToolStripMenuItem.Name = "_pressureGaugeZeroOutputPressureToolStripMenuItem";
            this._pressureGaugeZeroOutputPressureToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._pressureGaugeZeroOutputPressureToolStripMenuItem.Text = "&Zero Output Pressure";
            this._pressureGaugeZeroOutputPressureToolStripMenuItem.Click += new System.EventHandler(this._pressureGaugeZeroOutputPressureToolStripMenuItem_Click);
            // 
            // _pressureGaugeTareModules
            // 
            this._pressureGaugeTareModules.Enabled = false;
            this._pressureGaugeTareModules.Name = "_pressureGaugeTareModules";
            this._pressureGaugeTareModules.Size = new System.Drawing.Size(186, 22);
            this._pressureGaugeTareModules.Text = "&TARE Modules";
            this._pressureGaugeTareModules.Click += new System.EventHandler(this.OnTAREModulesClicked);
            // 
            // _helpToolStripMenuItem
            // 
            this._helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._helpAboutToolStripMenuItem});
            this._helpToolStripMenuItem.Name = "_helpToolStripMenuItem";
            this._helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this._helpToolStripMenuItem.Text = "&Help";
            // 
            // _helpAboutToolStripMenuItem
            // 
            this._helpAboutToolStripMenuItem.Name = "_helpAboutToolStripMenuItem";
            this._helpAboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this._helpAboutToolStripMenuItem.Text = "&About";
            this._helpAboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // SettingsMenuItem
            // 
            this.SettingsMenuItem.Name = "SettingsMenuItem";
            this.SettingsMenuItem.Size = new System.Drawing.Size(116, 22);
            this.SettingsMenuItem.Text = "&Settings";
            // 
            // _pressureGaugeToolStripMenuItem
            // 
            this._pressureGaugeToolStripMenuItem.Name = "_pressureGaugeToolStripMenuItem";
            this._pressureGaugeToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // _threadPort
            // 
            this._threadPort.BaudRate = 38400;
            this._threadPort.DtrEnable = true;
            // 
            // _gaugePort
            // 
            this._gaugePort.BaudRate = 115200;
            this._gaugePort.DtrEnable = true;
            // 
            // listboxContextMenu
            // 
            this.listboxContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.listboxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendToManyToolStripMenuItem});
            this.listboxContextMenu.Name = "contextMenuStrip1";
            this.listboxContextMenu.Size = new System.Drawing.Size(132, 26);
            // 
            // sendToManyToolStripMenuItem
            // 
            this.sendToManyToolStripMenuItem.Name = "sendToManyToolStripMenuItem";
            this.sendToManyToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.sendToManyToolStripMenuItem.Text = "Send to All";
            // 
            // _serialPort
            // 
            this._serialPort.BaudRate = 38400;
            this._serialPort.DtrEnable = true;
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // enableValidationToolStripMenuItem
            // 
            this.enableValidationToolStripMenuItem.Enabled = false;
            this.enableValidationToolStripMenuItem.Name = "enableValidationToolStripMenuItem";
            this.enableValidationToolStripMenuItem.Size = new System.Drawing.Size(110, 20);
            this.enableValidationToolStripMenuItem.Text = "Enable Validation";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 740);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(874, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(71, 17);
            this.toolStripStatusLabel.Text = "In Progress..";
            this.toolStripStatusLabel.Visible = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(300, 16);
            this.toolStripProgressBar.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // _advancedTab
            // 
            this._advancedTab.Controls.Add(this._advancedCommandTextBox);
            this._advancedTab.Controls.Add(this.label4);
            this._advancedTab.Location = new System.Drawing.Point(4, 22);
            this._advancedTab.Name = "_advancedTab";
            this._advancedTab.Padding = new System.Windows.Forms.Padding(3);
            this._advancedTab.Size = new System.Drawing.Size(860, 389);
            this._advancedTab.TabIndex = 0;
            this._advancedTab.Tag = "advanced";
            this._advancedTab.Text = "Advanced";
            this._advancedTab.UseVisualStyleBackColor = true;
            // 
            // _advancedCommandTextBox
            // 
            this._advancedCommandTextBox.BackColor = System.Drawing.Color.Black;
            this._advancedCommandTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._advancedCommandTextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._advancedCommandTextBox.ForeColor = System.Drawing.Color.LimeGreen;
            this._advancedCommandTextBox.Location = new System.Drawing.Point(6, 28);
            this._advancedCommandTextBox.Name = "_advancedCommandTextBox";
            this._advancedCommandTextBox.Size = new System.Drawing.Size(849, 21);
            this._advancedCommandTextBox.TabIndex = 27;
            this._advancedCommandTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCmdString_KeyDown);
            this._advancedCommandTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCmdString_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Command Text";
            // 
            // _unitTab
            // 
            this._unitTab.Controls.Add(this._sensorConfigGroupBox);
            this._unitTab.Controls.Add(this.OtherCommandsGroupBox);
            this._unitTab.Controls.Add(this.TestCommandsGroupBox);
            this._unitTab.Location = new System.Drawing.Point(4, 22);
            this._unitTab.Name = "_unitTab";
            this._unitTab.Size = new System.Drawing.Size(860, 389);
            this._unitTab.TabIndex = 3;
            this._unitTab.Text = "Unit Commands";
            this._unitTab.UseVisualStyleBackColor = true;
            // 
            // _sensorConfigGroupBox
            // 
            this._sensorConfigGroupBox.Controls.Add(this._unitSensorList);
            this._sensorConfigGroupBox.Controls.Add(this._unitSensorReadButton);
            this._sensorConfigGroupBox.Controls.Add(this._unitSensorSetButton);
            this._sensorConfigGroupBox.Location = new System.Drawing.Point(14, 193);
            this._sensorConfigGroupBox.Name = "_sensorConfigGroupBox";
            this._sensorConfigGroupBox.Size = new System.Drawing.Size(833, 68);
            this._sensorConfigGroupBox.TabIndex = 47;
            this._sensorConfigGroupBox.TabStop = false;
            this._sensorConfigGroupBox.Text = "Sensor Configuration";
            this._sensorConfigGroupBox.Visible = false;
            // 
            // _unitSensorList
            // 
            this._unitSensorList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._unitSensorList.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._unitSensorList.FormattingEnabled = true;
            this._unitSensorList.Location = new System.Drawing.Point(255, 27);
            this._unitSensorList.Name = "_unitSensorList";
            this._unitSensorList.Size = new System.Drawing.Size(193, 21);
            this._unitSensorList.TabIndex = 4;
            // 
            // _unitSensorReadButton
            // 
            this._unitSensorReadButton.Location = new System.Drawing.Point(15, 23);
            this._unitSensorReadButton.Name = "_unitSensorReadButton";
            this._unitSensorReadButton.Size = new System.Drawing.Size(114, 27);
            this._unitSensorReadButton.TabIndex = 3;
            this._unitSensorReadButton.Text = "READ";
            this._unitSensorReadButton.UseVisualStyleBackColor = true;
            this._unitSensorReadButton.Click += new System.EventHandler(this.Unit_ReadSensorConfigButtonClicked);
            // 
            // _unitSensorSetButton
            // 
            this._unitSensorSetButton.Location = new System.Drawing.Point(135, 23);
            this._unitSensorSetButton.Name = "_unitSensorSetButton";
            this._unitSensorSetButton.Size = new System.Drawing.Size(114, 27);
            this._unitSensorSetButton.TabIndex = 6;
            this._unitSensorSetButton.Text = "SET";
            this._unitSensorSetButton.UseVisualStyleBackColor = true;
            this._unitSensorSetButton.Click += new System.EventHandler(this.Unit_SetSensorConfigButtonClicked);
            // 
            // OtherCommandsGroupBox
            // 
            this.OtherCommandsGroupBox.Controls.Add(this._unitUnitOffButton);
            this.OtherCommandsGroupBox.Controls.Add(this._unitFactoryModeOffButton);
            this.OtherCommandsGroupBox.Controls.Add(this._unitFactoryModeOnButton);
            this.OtherCommandsGroupBox.Location = new System.Drawing.Point(14, 101);
            this.OtherCommandsGroupBox.Name = "OtherCommandsGroupBox";
            this.OtherCommandsGroupBox.Size = new System.Drawing.Size(833, 77);
            this.OtherCommandsGroupBox.TabIndex = 3;
            this.OtherCommandsGroupBox.TabStop = false;
            this.OtherCommandsGroupBox.Text = "Other Commands";
            // 
            // _unitUnitOffButton
            // 
            this._unitUnitOffButton.Location = new System.Drawing.Point(255, 29);
            this._unitUnitOffButton.Name = "_unitUnitOffButton";
            this._unitUnitOffButton.Size = new System.Drawing.Size(114, 27);
            this._unitUnitOffButton.TabIndex = 2;
            this._unitUnitOffButton.Text = "Unit OFF";
            this._unitUnitOffButton.UseVisualStyleBackColor = true;
            this._unitUnitOffButton.Click += new System.EventHandler(this.Unit_UnitOffButtonClicked);
            // 
            // _unitFactoryModeOffButton
            // 
            this._unitFactoryModeOffButton.Location = new System.Drawing.Point(135, 29);
            this._unitFactoryModeOffButton.Name = "_unitFactoryModeOffButton";
            this._unitFactoryModeOffButton.Size = new System.Drawing.Size(114, 27);
            this._unitFactoryModeOffButton.TabIndex = 1;
            this._unitFactoryModeOffButton.Text = "Factory Mode OFF";
            this._unitFactoryModeOffButton.UseVisualStyleBackColor = true;
            this._unitFactoryModeOffButton.Click += new System.EventHandler(this.Common_FactoryModeOffClicked);
            // 
            // _unitFactoryModeOnButton
            // 
            this._unitFactoryModeOnButton.Location = new System.Drawing.Point(15, 29);
            this._unitFactoryModeOnButton.Name = "_unitFactoryModeOnButton";
            this._unitFactoryModeOnButton.Size = new System.Drawing.Size(114, 27);
            this._unitFactoryModeOnButton.TabIndex = 0;
            this._unitFactoryModeOnButton.Text = "Factory Mode ON";
            this._unitFactoryModeOnButton.UseVisualStyleBackColor = true;
            this._unitFactoryModeOnButton.Click += new System.EventHandler(this.Common_FactoryModeOnClicked);
            // 
            // TestCommandsGroupBox
            // 
            this.TestCommandsGroupBox.Controls.Add(this._unitOrientationCalImage);
            this.TestCommandsGroupBox.Controls.Add(this._unitOrientationCalButton);
            this.TestCommandsGroupBox.Controls.Add(this._unitTestOrientationImage);
            this.TestCommandsGroupBox.Controls.Add(this._unitTestOrientationButton);
            this.TestCommandsGroupBox.Controls.Add(this._unitSelfTestImage);
            this.TestCommandsGroupBox.Controls.Add(this._unitFullSelfTestButton);
            this.TestCommandsGroupBox.Controls.Add(this._unitTestReadImage);
            this.TestCommandsGroupBox.Controls.Add(this._unitTestReadButton);
            this.TestCommandsGroupBox.Location = new System.Drawing.Point(14, 13);
            this.TestCommandsGroupBox.Name = "TestCommandsGroupBox";
            this.TestCommandsGroupBox.Size = new System.Drawing.Size(833, 73);
            this.TestCommandsGroupBox.TabIndex = 2;
            this.TestCommandsGroupBox.TabStop = false;
            this.TestCommandsGroupBox.Text = "Test Commands";
            // 
            // _unitOrientationCalImage
            // 
            this._unitOrientationCalImage.Location = new System.Drawing.Point(286, 30);
            this._unitOrientationCalImage.Name = "_unitOrientationCalImage";
            this._unitOrientationCalImage.Size = new System.Drawing.Size(16, 16);
            this._unitOrientationCalImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._unitOrientationCalImage.TabIndex = 46;
            this._unitOrientationCalImage.TabStop = false;
            // 
            // _unitOrientationCalButton
            // 
            this._unitOrientationCalButton.Location = new System.Drawing.Point(166, 25);
            this._unitOrientationCalButton.Name = "_unitOrientationCalButton";
            this._unitOrientationCalButton.Size = new System.Drawing.Size(114, 27);
            this._unitOrientationCalButton.TabIndex = 45;
            this._unitOrientationCalButton.Text = "Orientation Cal";
            this._unitOrientationCalButton.UseVisualStyleBackColor = true;
            this._unitOrientationCalButton.Click += new System.EventHandler(this.Unit_OrientationCalButtonClicked);
            // 
            // _unitTestOrientationImage
            // 
            this._unitTestOrientationImage.Location = new System.Drawing.Point(135, 30);
            this._unitTestOrientationImage.Name = "_unitTestOrientationImage";
            this._unitTestOrientationImage.Size = new System.Drawing.Size(16, 16);
            this._unitTestOrientationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._unitTestOrientationImage.TabIndex = 44;
            this._unitTestOrientationImage.TabStop = false;
            // 
            // _unitTestOrientationButton
            // 
            this._unitTestOrientationButton.Location = new System.Drawing.Point(15, 25);
            this._unitTestOrientationButton.Name = "_unitTestOrientationButton";
            this._unitTestOrientationButton.Size = new System.Drawing.Size(114, 27);
            this._unitTestOrientationButton.TabIndex = 0;
            this._unitTestOrientationButton.Text = "Test Orientation";
            this._unitTestOrientationButton.UseVisualStyleBackColor = true;
            this._unitTestOrientationButton.Click += new System.EventHandler(this.Unit_OnTestOrientationClicked);
            // 
            // _unitSelfTestImage
            // 
            this._unitSelfTestImage.Location = new System.Drawing.Point(439, 30);
            this._unitSelfTestImage.Name = "_unitSelfTestImage";
            this._unitSelfTestImage.Size = new System.Drawing.Size(16, 16);
            this._unitSelfTestImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._unitSelfTestImage.TabIndex = 42;
            this._unitSelfTestImage.TabStop = false;
            // 
            // _unitFullSelfTestButton
            // 
            this._unitFullSelfTestButton.Location = new System.Drawing.Point(319, 25);
            this._unitFullSelfTestButton.Name = "_unitFullSelfTestButton";
            this._unitFullSelfTestButton.Size = new System.Drawing.Size(114, 27);
            this._unitFullSelfTestButton.TabIndex = 1;
            this._unitFullSelfTestButton.Text = "FULL SELF-TEST";
            this._unitFullSelfTestButton.UseVisualStyleBackColor = true;
            this._unitFullSelfTestButton.Click += new System.EventHandler(this.Unit_FullSelfTestClick);
            // 
            // _unitTestReadImage
            // 
            this._unitTestReadImage.Location = new System.Drawing.Point(590, 30);
            this._unitTestReadImage.Name = "_unitTestReadImage";
            this._unitTestReadImage.Size = new System.Drawing.Size(16, 16);
            this._unitTestReadImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._unitTestReadImage.TabIndex = 36;
            this._unitTestReadImage.TabStop = false;
            // 
            // _unitTestReadButton
            // 
            this._unitTestReadButton.Location = new System.Drawing.Point(470, 25);
            this._unitTestReadButton.Name = "_unitTestReadButton";
            this._unitTestReadButton.Size = new System.Drawing.Size(114, 27);
            this._unitTestReadButton.TabIndex = 2;
            this._unitTestReadButton.Text = "Test READ";
            this._unitTestReadButton.UseVisualStyleBackColor = true;
            this._unitTestReadButton.Click += new System.EventHandler(this.Unit_TestReadButtonClick);
            // 
            // _panelTab
            // 
            this._panelTab.Controls.Add(this.groupBox11);
            this._panelTab.Location = new System.Drawing.Point(4, 22);
            this._panelTab.Name = "_panelTab";
            this._panelTab.Padding = new System.Windows.Forms.Padding(3);
            this._panelTab.Size = new System.Drawing.Size(860, 389);
            this._panelTab.TabIndex = 4;
            this._panelTab.Text = "Panel Test Commands";
            this._panelTab.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this._panelUnitInitialisationGroupBox);
            this.groupBox11.Controls.Add(this._panelSetSerialNumberGroupBox);
            this.groupBox11.Controls.Add(this.lblTestSerial);
            this.groupBox11.Controls.Add(this._panelFullTestGroupBox);
            this.groupBox11.Controls.Add(this._panelPowerTestGroupBox);
            this.groupBox11.Location = new System.Drawing.Point(12, 12);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(838, 351);
            this.groupBox11.TabIndex = 0;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Commands";
            // 
            // _panelUnitInitialisationGroupBox
            // 
            this._panelUnitInitialisationGroupBox.Controls.Add(this._panelFactoryModeOnButton);
            this._panelUnitInitialisationGroupBox.Controls.Add(this._panelSerialPortReconnectButton);
            this._panelUnitInitialisationGroupBox.Location = new System.Drawing.Point(21, 20);
            this._panelUnitInitialisationGroupBox.Name = "_panelUnitInitialisationGroupBox";
            this._panelUnitInitialisationGroupBox.Size = new System.Drawing.Size(800, 73);
            this._panelUnitInitialisationGroupBox.TabIndex = 43;
            this._panelUnitInitialisationGroupBox.TabStop = false;
            this._panelUnitInitialisationGroupBox.Text = "Unit Initialisation";
            // 
            // _panelFactoryModeOnButton
            // 
            this._panelFactoryModeOnButton.Location = new System.Drawing.Point(9, 25);
            this._panelFactoryModeOnButton.Name = "_panelFactoryModeOnButton";
            this._panelFactoryModeOnButton.Size = new System.Drawing.Size(120, 30);
            this._panelFactoryModeOnButton.TabIndex = 6;
            this._panelFactoryModeOnButton.Text = "Factory Mode ON";
            this._panelFactoryModeOnButton.UseVisualStyleBackColor = true;
            this._panelFactoryModeOnButton.Click += new System.EventHandler(this.Common_FactoryModeOnClicked);
            // 
            // _panelSerialPortReconnectButton
            // 
            this._panelSerialPortReconnectButton.Location = new System.Drawing.Point(135, 25);
            this._panelSerialPortReconnectButton.Name = "_panelSerialPortReconnectButton";
            this._panelSerialPortReconnectButton.Size = new System.Drawing.Size(120, 30);
            this._panelSerialPortReconnectButton.TabIndex = 5;
            this._panelSerialPortReconnectButton.Text = "Serial Port Reconnect";
            this._panelSerialPortReconnectButton.UseVisualStyleBackColor = true;
            this._panelSerialPortReconnectButton.Click += new System.EventHandler(this._ospreyComPort_SelectionChangeCommitted);
            // 
            // _panelSetSerialNumberGroupBox
            // 
            this._panelSetSerialNumberGroupBox.Controls.Add(this.lblSerialNo);
            this._panelSetSerialNumberGroupBox.Controls.Add(this._panelSerialNumber);
            this._panelSetSerialNumberGroupBox.Controls.Add(this._panelSetSerialNumber);
            this._panelSetSerialNumberGroupBox.Location = new System.Drawing.Point(21, 100);
            this._panelSetSerialNumberGroupBox.Name = "_panelSetSerialNumberGroupBox";
            this._panelSetSerialNumberGroupBox.Size = new System.Drawing.Size(800, 72);
            this._panelSetSerialNumberGroupBox.TabIndex = 42;
            this._panelSetSerialNumberGroupBox.TabStop = false;
            this._panelSetSerialNumberGroupBox.Text = "Set Serial Number";
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.AutoSize = true;
            this.lblSerialNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialNo.Location = new System.Drawing.Point(12, 27);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Size = new System.Drawing.Size(86, 13);
            this.lblSerialNo.TabIndex = 41;
            this.lblSerialNo.Text = "Serial Number";
            // 
            // _panelSerialNumber
            // 
            this._panelSerialNumber.Location = new System.Drawing.Point(104, 24);
            this._panelSerialNumber.Name = "_panelSerialNumber";
            this._panelSerialNumber.Size = new System.Drawing.Size(114, 20);
            this._panelSerialNumber.TabIndex = 1;
            this._panelSerialNumber.TextChanged += new System.EventHandler(this.SerialNoEditBox_TextChanged_1);
            // 
            // _panelSetSerialNumber
            // 
            this._panelSetSerialNumber.Location = new System.Drawing.Point(224, 21);
            this._panelSetSerialNumber.Name = "_panelSetSerialNumber";
            this._panelSetSerialNumber.Size = new System.Drawing.Size(114, 27);
            this._panelSetSerialNumber.TabIndex = 2;
            this._panelSetSerialNumber.Text = "Set Serial No";
            this._panelSetSerialNumber.UseVisualStyleBackColor = true;
            this._panelSetSerialNumber.Click += new System.EventHandler(this.Panel_SetSerialNumberButtonClicked);
            // 
            // lblTestSerial
            // 
            this.lblTestSerial.AutoSize = true;
            this.lblTestSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblTestSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestSerial.Location = new System.Drawing.Point(101, 26);
            this.lblTestSerial.Name = "lblTestSerial";
            this.lblTestSerial.Size = new System.Drawing.Size(0, 16);
            this.lblTestSerial.TabIndex = 3;
            // 
            // _panelFullTestGroupBox
            // 
            this._panelFullTestGroupBox.Controls.Add(this._panelFullTestResultImage);
            this._panelFullTestGroupBox.Controls.Add(this._panelFullSelfTest);
            this._panelFullTestGroupBox.Location = new System.Drawing.Point(21, 180);
            this._panelFullTestGroupBox.Name = "_panelFullTestGroupBox";
            this._panelFullTestGroupBox.Size = new System.Drawing.Size(800, 72);
            this._panelFullTestGroupBox.TabIndex = 3;
            this._panelFullTestGroupBox.TabStop = false;
            this._panelFullTestGroupBox.Text = "Full Test";
            // 
            // _panelFullTestResultImage
            // 
            this._panelFullTestResultImage.ErrorImage = null;
            this._panelFullTestResultImage.InitialImage = global::PCAT.Images.TestFailed;
            this._panelFullTestResultImage.Location = new System.Drawing.Point(135, 33);
            this._panelFullTestResultImage.Name = "_panelFullTestResultImage";
            this._panelFullTestResultImage.Size = new System.Drawing.Size(16, 16);
            this._panelFullTestResultImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._panelFullTestResultImage.TabIndex = 40;
            this._panelFullTestResultImage.TabStop = false;
            // 
            // _panelFullSelfTest
            // 
            this._panelFullSelfTest.Location = new System.Drawing.Point(15, 28);
            this._panelFullSelfTest.Name = "_panelFullSelfTest";
            this._panelFullSelfTest.Size = new System.Drawing.Size(114, 27);
            this._panelFullSelfTest.TabIndex = 3;
            this._panelFullSelfTest.Text = "FULL SELF-TEST";
            this._panelFullSelfTest.UseVisualStyleBackColor = true;
            this._panelFullSelfTest.Click += new System.EventHandler(this.Panel_FullTestClick);
            // 
            // _panelPowerTestGroupBox
            // 
            this._panelPowerTestGroupBox.Controls.Add(this._panelTestPanelButton);
            this._panelPowerTestGroupBox.Location = new System.Drawing.Point(21, 260);
            this._panelPowerTestGroupBox.Name = "_panelPowerTestGroupBox";
            this._panelPowerTestGroupBox.Size = new System.Drawing.Size(800, 73);
            this._panelPowerTestGroupBox.TabIndex = 3;
            this._panelPowerTestGroupBox.TabStop = false;
            this._panelPowerTestGroupBox.Text = "Power Test";
            // 
            // _panelTestPanelButton
            // 
            this._panelTestPanelButton.BackColor = System.Drawing.Color.Transparent;
            this._panelTestPanelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panelTestPanelButton.Location = new System.Drawing.Point(15, 27);
            this._panelTestPanelButton.Name = "_panelTestPanelButton";
            this._panelTestPanelButton.Size = new System.Drawing.Size(114, 27);
            this._panelTestPanelButton.TabIndex = 0;
            this._panelTestPanelButton.Text = "Test Panel";
            this._panelTestPanelButton.UseVisualStyleBackColor = false;
            this._panelTestPanelButton.Click += new System.EventHandler(this.Panel_TestPanelClick);
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._ospreyTab);
            this._tabControl.Controls.Add(this._mcaTab);
            this._tabControl.Controls.Add(this._panelTab);
            this._tabControl.Controls.Add(this._unitTab);
            this._tabControl.Controls.Add(this._finalTestTab);
            this._tabControl.Controls.Add(this._returnsTab);
            this._tabControl.Controls.Add(this._advancedTab);
            this._tabControl.Controls.Add(this._sensorCalTab);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(3, 88);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(868, 415);
            this._tabControl.TabIndex = 1;
            this._tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this._tabControl_Selecting);
            // 
            // _ospreyTab
            // 
            this._ospreyTab.Controls.Add(this.groupBox17);
            this._ospreyTab.Controls.Add(this.lblPressurePortName);
            this._ospreyTab.Controls.Add(this.groupBox18);
            this._ospreyTab.Controls.Add(this.lblCustSerial);
            this._ospreyTab.Controls.Add(this.groupBox19);
            this._ospreyTab.Controls.Add(this.groupBox16);
            this._ospreyTab.Location = new System.Drawing.Point(4, 22);
            this._ospreyTab.Name = "_ospreyTab";
            this._ospreyTab.Size = new System.Drawing.Size(860, 389);
            this._ospreyTab.TabIndex = 5;
            this._ospreyTab.Text = "Osprey";
            this._ospreyTab.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this._ospreyFactoryModeOffButton);
            this.groupBox17.Controls.Add(this._ospreyFactoryModeOnButton);
            this.groupBox17.Location = new System.Drawing.Point(17, 248);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(833, 67);
            this.groupBox17.TabIndex = 4;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Other Commands";
            // 
            // _ospreyFactoryModeOffButton
            // 
            this._ospreyFactoryModeOffButton.Location = new System.Drawing.Point(134, 24);
            this._ospreyFactoryModeOffButton.Name = "_ospreyFactoryModeOffButton";
            this._ospreyFactoryModeOffButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyFactoryModeOffButton.TabIndex = 3;
            this._ospreyFactoryModeOffButton.Tag = "silent";
            this._ospreyFactoryModeOffButton.Text = "Silent Mode OFF";
            this._ospreyFactoryModeOffButton.UseVisualStyleBackColor = true;
            this._ospreyFactoryModeOffButton.Click += new System.EventHandler(this.Common_FactoryModeOffClicked);
            // 
            // _ospreyFactoryModeOnButton
            // 
            this._ospreyFactoryModeOnButton.Location = new System.Drawing.Point(14, 24);
            this._ospreyFactoryModeOnButton.Name = "_ospreyFactoryModeOnButton";
            this._ospreyFactoryModeOnButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyFactoryModeOnButton.TabIndex = 2;
            this._ospreyFactoryModeOnButton.Tag = "silent";
            this._ospreyFactoryModeOnButton.Text = "Silent Mode ON";
            this._ospreyFactoryModeOnButton.UseVisualStyleBackColor = true;
            this._ospreyFactoryModeOnButton.Click += new System.EventHandler(this.Common_FactoryModeOnClicked);
            // 
            // lblPressurePortName
            // 
            this.lblPressurePortName.AutoSize = true;
            this.lblPressurePortName.BackColor = System.Drawing.Color.Transparent;
            this.lblPressurePortName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPressurePortName.Location = new System.Drawing.Point(368, 25);
            this.lblPressurePortName.Name = "lblPressurePortName";
            this.lblPressurePortName.Size = new System.Drawing.Size(0, 16);
            this.lblPressurePortName.TabIndex = 53;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.labelUploadTipCustPage);
            this.groupBox18.Controls.Add(this._ospreyUploadToServerButton);
            this.groupBox18.Controls.Add(this._ospreyDownloadDataButton);
            this.groupBox18.Controls.Add(this.label13);
            this.groupBox18.Controls.Add(this.label12);
            this.groupBox18.Controls.Add(this._ospreyDownloadTo);
            this.groupBox18.Controls.Add(this._ospreyDownloadFrom);
            this.groupBox18.Location = new System.Drawing.Point(16, 168);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(834, 65);
            this.groupBox18.TabIndex = 5;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Serial Download and Upload Commands";
            // 
            // labelUploadTipCustPage
            // 
            this.labelUploadTipCustPage.AutoSize = true;
            this.labelUploadTipCustPage.Location = new System.Drawing.Point(495, 31);
            this.labelUploadTipCustPage.Name = "labelUploadTipCustPage";
            this.labelUploadTipCustPage.Size = new System.Drawing.Size(229, 13);
            this.labelUploadTipCustPage.TabIndex = 6;
            this.labelUploadTipCustPage.Text = "[This operation requires an internet connection]";
            this.labelUploadTipCustPage.Visible = false;
            // 
            // _ospreyUploadToServerButton
            // 
            this._ospreyUploadToServerButton.Location = new System.Drawing.Point(375, 24);
            this._ospreyUploadToServerButton.Name = "_ospreyUploadToServerButton";
            this._ospreyUploadToServerButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyUploadToServerButton.TabIndex = 5;
            this._ospreyUploadToServerButton.Text = "Upload To Server";
            this._ospreyUploadToServerButton.UseVisualStyleBackColor = true;
            this._ospreyUploadToServerButton.Click += new System.EventHandler(this.buttonUploadToServer_Click);
            // 
            // _ospreyDownloadDataButton
            // 
            this._ospreyDownloadDataButton.Location = new System.Drawing.Point(255, 24);
            this._ospreyDownloadDataButton.Name = "_ospreyDownloadDataButton";
            this._ospreyDownloadDataButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyDownloadDataButton.TabIndex = 0;
            this._ospreyDownloadDataButton.Text = "Download Data";
            this._ospreyDownloadDataButton.UseVisualStyleBackColor = true;
            this._ospreyDownloadDataButton.Click += new System.EventHandler(this.Osprey_SerialDownloadButtonClicked);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(135, 31);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(22, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "To";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(12, 31);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "From";
            // 
            // _ospreyDownloadTo
            // 
            this._ospreyDownloadTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._ospreyDownloadTo.Location = new System.Drawing.Point(163, 27);
            this._ospreyDownloadTo.Name = "_ospreyDownloadTo";
            this._ospreyDownloadTo.Size = new System.Drawing.Size(80, 20);
            this._ospreyDownloadTo.TabIndex = 2;
            // 
            // _ospreyDownloadFrom
            // 
            this._ospreyDownloadFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._ospreyDownloadFrom.Location = new System.Drawing.Point(51, 27);
            this._ospreyDownloadFrom.Name = "_ospreyDownloadFrom";
            this._ospreyDownloadFrom.Size = new System.Drawing.Size(78, 20);
            this._ospreyDownloadFrom.TabIndex = 1;
            // 
            // lblCustSerial
            // 
            this.lblCustSerial.AutoSize = true;
            this.lblCustSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblCustSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustSerial.Location = new System.Drawing.Point(96, 25);
            this.lblCustSerial.Name = "lblCustSerial";
            this.lblCustSerial.Size = new System.Drawing.Size(0, 16);
            this.lblCustSerial.TabIndex = 47;
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this._ospreyHighPressureUnitLabel);
            this.groupBox19.Controls.Add(this._ospreyHighCalPressureTextBox);
            this.groupBox19.Controls.Add(this._ospreyCalLowButton);
            this.groupBox19.Controls.Add(this._ospreyCalHighButton);
            this.groupBox19.Controls.Add(this._ospreyZeroOffsetButton);
            this.groupBox19.Location = new System.Drawing.Point(16, 92);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(834, 65);
            this.groupBox19.TabIndex = 3;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Calibration Commands";
            // 
            // _ospreyHighPressureUnitLabel
            // 
            this._ospreyHighPressureUnitLabel.AutoSize = true;
            this._ospreyHighPressureUnitLabel.Location = new System.Drawing.Point(495, 28);
            this._ospreyHighPressureUnitLabel.Name = "_ospreyHighPressureUnitLabel";
            this._ospreyHighPressureUnitLabel.Size = new System.Drawing.Size(0, 13);
            this._ospreyHighPressureUnitLabel.TabIndex = 48;
            // 
            // _ospreyHighCalPressureTextBox
            // 
            this._ospreyHighCalPressureTextBox.Location = new System.Drawing.Point(375, 22);
            this._ospreyHighCalPressureTextBox.Name = "_ospreyHighCalPressureTextBox";
            this._ospreyHighCalPressureTextBox.Size = new System.Drawing.Size(114, 20);
            this._ospreyHighCalPressureTextBox.TabIndex = 2;
            this._ospreyHighCalPressureTextBox.TextChanged += new System.EventHandler(this.textHighPressure_TextChanged);
            // 
            // _ospreyCalLowButton
            // 
            this._ospreyCalLowButton.Location = new System.Drawing.Point(135, 18);
            this._ospreyCalLowButton.Name = "_ospreyCalLowButton";
            this._ospreyCalLowButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyCalLowButton.TabIndex = 1;
            this._ospreyCalLowButton.Text = "Cal. Low";
            this._ospreyCalLowButton.UseVisualStyleBackColor = true;
            this._ospreyCalLowButton.Click += new System.EventHandler(this.Osprey_OnCalLowButtonClicked);
            // 
            // _ospreyCalHighButton
            // 
            this._ospreyCalHighButton.Location = new System.Drawing.Point(255, 18);
            this._ospreyCalHighButton.Name = "_ospreyCalHighButton";
            this._ospreyCalHighButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyCalHighButton.TabIndex = 3;
            this._ospreyCalHighButton.Text = "Cal. High";
            this._ospreyCalHighButton.UseVisualStyleBackColor = true;
            this._ospreyCalHighButton.Click += new System.EventHandler(this.Osprey_HighCalButtonClicked);
            // 
            // _ospreyZeroOffsetButton
            // 
            this._ospreyZeroOffsetButton.Location = new System.Drawing.Point(15, 19);
            this._ospreyZeroOffsetButton.Name = "_ospreyZeroOffsetButton";
            this._ospreyZeroOffsetButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyZeroOffsetButton.TabIndex = 0;
            this._ospreyZeroOffsetButton.Text = "Zero Offset";
            this._ospreyZeroOffsetButton.UseVisualStyleBackColor = true;
            this._ospreyZeroOffsetButton.Click += new System.EventHandler(this.Osprey_OnZeroOffsetButtonClicked);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this._ospreyPowerDownButton);
            this.groupBox16.Controls.Add(this._ospreyInstantReadButton);
            this.groupBox16.Controls.Add(this.label8);
            this.groupBox16.Controls.Add(this._ospreyNewBatteryButton);
            this.groupBox16.Controls.Add(this._ospreyGetBatteryLevelButton);
            this.groupBox16.Location = new System.Drawing.Point(16, 12);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(834, 65);
            this.groupBox16.TabIndex = 2;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Basic Commands";
            // 
            // _ospreyPowerDownButton
            // 
            this._ospreyPowerDownButton.Location = new System.Drawing.Point(375, 19);
            this._ospreyPowerDownButton.Name = "_ospreyPowerDownButton";
            this._ospreyPowerDownButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyPowerDownButton.TabIndex = 3;
            this._ospreyPowerDownButton.Text = "Power Down";
            this._ospreyPowerDownButton.UseVisualStyleBackColor = true;
            this._ospreyPowerDownButton.Click += new System.EventHandler(this.Common_PowerDownButtonClicked);
            // 
            // _ospreyInstantReadButton
            // 
            this._ospreyInstantReadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ospreyInstantReadButton.Location = new System.Drawing.Point(255, 19);
            this._ospreyInstantReadButton.Name = "_ospreyInstantReadButton";
            this._ospreyInstantReadButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyInstantReadButton.TabIndex = 2;
            this._ospreyInstantReadButton.Text = "Instant Read";
            this._ospreyInstantReadButton.UseVisualStyleBackColor = true;
            this._ospreyInstantReadButton.Click += new System.EventHandler(this.Common_ReadInternalSensorPressure);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(60, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 16);
            this.label8.TabIndex = 40;
            // 
            // _ospreyNewBatteryButton
            // 
            this._ospreyNewBatteryButton.Location = new System.Drawing.Point(135, 19);
            this._ospreyNewBatteryButton.Name = "_ospreyNewBatteryButton";
            this._ospreyNewBatteryButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyNewBatteryButton.TabIndex = 1;
            this._ospreyNewBatteryButton.Text = "New Battery";
            this._ospreyNewBatteryButton.UseVisualStyleBackColor = true;
            this._ospreyNewBatteryButton.Click += new System.EventHandler(this.Common_NewBatteryClicked);
            // 
            // _ospreyGetBatteryLevelButton
            // 
            this._ospreyGetBatteryLevelButton.Location = new System.Drawing.Point(15, 19);
            this._ospreyGetBatteryLevelButton.Name = "_ospreyGetBatteryLevelButton";
            this._ospreyGetBatteryLevelButton.Size = new System.Drawing.Size(114, 27);
            this._ospreyGetBatteryLevelButton.TabIndex = 0;
            this._ospreyGetBatteryLevelButton.Text = "Get Battery Level";
            this._ospreyGetBatteryLevelButton.UseVisualStyleBackColor = true;
            this._ospreyGetBatteryLevelButton.Click += new System.EventHandler(this.Osprey_OnBatteryLevelButtonClicked);
            // 
            // _mcaTab
            // 
            this._mcaTab.Controls.Add(this._mcaConnectedImage);
            this._mcaTab.Controls.Add(this.label6);
            this._mcaTab.Controls.Add(this._mcaProductionCommandsGroupBox);
            this._mcaTab.Controls.Add(this.lblTalonSerial);
            this._mcaTab.Controls.Add(this._mcaCommandsGroupBox);
            this._mcaTab.Location = new System.Drawing.Point(4, 22);
            this._mcaTab.Name = "_mcaTab";
            this._mcaTab.Size = new System.Drawing.Size(860, 389);
            this._mcaTab.TabIndex = 7;
            this._mcaTab.Text = "Osprey MCA";
            this._mcaTab.UseVisualStyleBackColor = true;
            // 
            // _mcaConnectedImage
            // 
            this._mcaConnectedImage.ErrorImage = null;
            this._mcaConnectedImage.InitialImage = global::PCAT.Images.NotConnected;
            this._mcaConnectedImage.Location = new System.Drawing.Point(107, 12);
            this._mcaConnectedImage.Name = "_mcaConnectedImage";
            this._mcaConnectedImage.Size = new System.Drawing.Size(16, 16);
            this._mcaConnectedImage.TabIndex = 65;
            this._mcaConnectedImage.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(13, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 13);
            this.label6.TabIndex = 64;
            this.label6.Text = "MCA Attached";
            // 
            // _mcaProductionCommandsGroupBox
            // 
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaClearMcaErrorLogButton);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaProductionCalLowButton);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaSelfTestButton);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaCalAndTestImage);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaTestReadImage);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaOrientationCalImage);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaOrientationCalButton);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaSelfTestImage);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaCalAndTestButton);
            this._mcaProductionCommandsGroupBox.Controls.Add(this._mcaTestReadButton);
            this._mcaProductionCommandsGroupBox.Location = new System.Drawing.Point(16, 217);
            this._mcaProductionCommandsGroupBox.Name = "_mcaProductionCommandsGroupBox";
            this._mcaProductionCommandsGroupBox.Size = new System.Drawing.Size(829, 100);
            this._mcaProductionCommandsGroupBox.TabIndex = 63;
            this._mcaProductionCommandsGroupBox.TabStop = false;
            this._mcaProductionCommandsGroupBox.Text = "Production Actions";
            // 
            // _mcaClearMcaErrorLogButton
            // 
            this._mcaClearMcaErrorLogButton.Location = new System.Drawing.Point(6, 67);
            this._mcaClearMcaErrorLogButton.Name = "_mcaClearMcaErrorLogButton";
            this._mcaClearMcaErrorLogButton.Size = new System.Drawing.Size(114, 27);
            this._mcaClearMcaErrorLogButton.TabIndex = 55;
            this._mcaClearMcaErrorLogButton.Text = "Clear MCA Error Log";
            this._mcaClearMcaErrorLogButton.UseVisualStyleBackColor = true;
            this._mcaClearMcaErrorLogButton.Click += new System.EventHandler(this._mcaClearMCAErrorLogButtonClicked);
            // 
            // _mcaProductionCalLowButton
            // 
            this._mcaProductionCalLowButton.Location = new System.Drawing.Point(308, 19);
            this._mcaProductionCalLowButton.Name = "_mcaProductionCalLowButton";
            this._mcaProductionCalLowButton.Size = new System.Drawing.Size(114, 27);
            this._mcaProductionCalLowButton.TabIndex = 54;
            this._mcaProductionCalLowButton.Text = "Cal. Low";
            this._mcaProductionCalLowButton.UseVisualStyleBackColor = true;
            this._mcaProductionCalLowButton.Click += new System.EventHandler(this.Mca_OnLowCalButtonClicked);
            // 
            // _mcaSelfTestButton
            // 
            this._mcaSelfTestButton.Location = new System.Drawing.Point(6, 19);
            this._mcaSelfTestButton.Name = "_mcaSelfTestButton";
            this._mcaSelfTestButton.Size = new System.Drawing.Size(114, 27);
            this._mcaSelfTestButton.TabIndex = 53;
            this._mcaSelfTestButton.Text = "MCA Self Test";
            this._mcaSelfTestButton.UseVisualStyleBackColor = true;
            this._mcaSelfTestButton.Click += new System.EventHandler(this._mcaSelfTestButtonClicked);
            // 
            // _mcaCalAndTestImage
            // 
            this._mcaCalAndTestImage.ErrorImage = null;
            this._mcaCalAndTestImage.InitialImage = global::PCAT.Images.TestFailed;
            this._mcaCalAndTestImage.Location = new System.Drawing.Point(713, 24);
            this._mcaCalAndTestImage.Name = "_mcaCalAndTestImage";
            this._mcaCalAndTestImage.Size = new System.Drawing.Size(16, 16);
            this._mcaCalAndTestImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._mcaCalAndTestImage.TabIndex = 52;
            this._mcaCalAndTestImage.TabStop = false;
            // 
            // _mcaTestReadImage
            // 
            this._mcaTestReadImage.ErrorImage = null;
            this._mcaTestReadImage.InitialImage = global::PCAT.Images.TestFailed;
            this._mcaTestReadImage.Location = new System.Drawing.Point(562, 24);
            this._mcaTestReadImage.Name = "_mcaTestReadImage";
            this._mcaTestReadImage.Size = new System.Drawing.Size(16, 16);
            this._mcaTestReadImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._mcaTestReadImage.TabIndex = 52;
            this._mcaTestReadImage.TabStop = false;
            // 
            // _mcaOrientationCalImage
            // 
            this._mcaOrientationCalImage.ErrorImage = null;
            this._mcaOrientationCalImage.InitialImage = global::PCAT.Images.TestFailed;
            this._mcaOrientationCalImage.Location = new System.Drawing.Point(277, 24);
            this._mcaOrientationCalImage.Name = "_mcaOrientationCalImage";
            this._mcaOrientationCalImage.Size = new System.Drawing.Size(16, 16);
            this._mcaOrientationCalImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._mcaOrientationCalImage.TabIndex = 52;
            this._mcaOrientationCalImage.TabStop = false;
            // 
            // _mcaOrientationCalButton
            // 
            this._mcaOrientationCalButton.Location = new System.Drawing.Point(157, 19);
            this._mcaOrientationCalButton.Name = "_mcaOrientationCalButton";
            this._mcaOrientationCalButton.Size = new System.Drawing.Size(114, 27);
            this._mcaOrientationCalButton.TabIndex = 51;
            this._mcaOrientationCalButton.Text = "Orientation Cal";
            this._mcaOrientationCalButton.UseVisualStyleBackColor = true;
            this._mcaOrientationCalButton.Click += new System.EventHandler(this.Mca_OnCalibrateOrientationClicked);
            // 
            // _mcaSelfTestImage
            // 
            this._mcaSelfTestImage.ErrorImage = null;
            this._mcaSelfTestImage.InitialImage = global::PCAT.Images.TestFailed;
            this._mcaSelfTestImage.Location = new System.Drawing.Point(129, 24);
            this._mcaSelfTestImage.Name = "_mcaSelfTestImage";
            this._mcaSelfTestImage.Size = new System.Drawing.Size(16, 16);
            this._mcaSelfTestImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._mcaSelfTestImage.TabIndex = 50;
            this._mcaSelfTestImage.TabStop = false;
            // 
            // _mcaCalAndTestButton
            // 
            this._mcaCalAndTestButton.Location = new System.Drawing.Point(593, 19);
            this._mcaCalAndTestButton.Name = "_mcaCalAndTestButton";
            this._mcaCalAndTestButton.Size = new System.Drawing.Size(114, 27);
            this._mcaCalAndTestButton.TabIndex = 49;
            this._mcaCalAndTestButton.Text = "Cal. && Test";
            this._mcaCalAndTestButton.UseVisualStyleBackColor = true;
            this._mcaCalAndTestButton.Click += new System.EventHandler(this._mcaCalAndTestButton_Click);
            // 
            // _mcaTestReadButton
            // 
            this._mcaTestReadButton.Location = new System.Drawing.Point(442, 19);
            this._mcaTestReadButton.Name = "_mcaTestReadButton";
            this._mcaTestReadButton.Size = new System.Drawing.Size(114, 27);
            this._mcaTestReadButton.TabIndex = 49;
            this._mcaTestReadButton.Text = "Test Read";
            this._mcaTestReadButton.UseVisualStyleBackColor = true;
            this._mcaTestReadButton.Click += new System.EventHandler(this.Mca_OnTestReadButtonClicked);
            // 
            // lblTalonSerial
            // 
            this.lblTalonSerial.AutoSize = true;
            this.lblTalonSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblTalonSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.lblTalonSerial.Location = new System.Drawing.Point(96, 55);
            this.lblTalonSerial.Name = "lblTalonSerial";
            this.lblTalonSerial.Size = new System.Drawing.Size(0, 16);
            this.lblTalonSerial.TabIndex = 59;
            // 
            // _mcaCommandsGroupBox
            // 
            this._mcaCommandsGroupBox.Controls.Add(this.groupBox29);
            this._mcaCommandsGroupBox.Controls.Add(this.groupBox26);
            this._mcaCommandsGroupBox.Controls.Add(this.groupBox28);
            this._mcaCommandsGroupBox.Location = new System.Drawing.Point(16, 42);
            this._mcaCommandsGroupBox.Name = "_mcaCommandsGroupBox";
            this._mcaCommandsGroupBox.Size = new System.Drawing.Size(829, 160);
            this._mcaCommandsGroupBox.TabIndex = 47;
            this._mcaCommandsGroupBox.TabStop = false;
            this._mcaCommandsGroupBox.Text = "Commands";
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this._ospreyMcaHighPressureUnitLabel);
            this.groupBox29.Controls.Add(this._mcaHighCalPressureTextBox);
            this.groupBox29.Controls.Add(this._mcaCustomerCalLowButton);
            this.groupBox29.Controls.Add(this._mcaCalHighButton);
            this.groupBox29.Controls.Add(this._mcaZeroOffsetButton);
            this.groupBox29.Location = new System.Drawing.Point(15, 87);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Size = new System.Drawing.Size(796, 59);
            this.groupBox29.TabIndex = 47;
            this.groupBox29.TabStop = false;
            this.groupBox29.Text = "Calibration Commands";
            // 
            // _ospreyMcaHighPressureUnitLabel
            // 
            this._ospreyMcaHighPressureUnitLabel.AutoSize = true;
            this._ospreyMcaHighPressureUnitLabel.Location = new System.Drawing.Point(511, 28);
            this._ospreyMcaHighPressureUnitLabel.Name = "_ospreyMcaHighPressureUnitLabel";
            this._ospreyMcaHighPressureUnitLabel.Size = new System.Drawing.Size(30, 13);
            this._ospreyMcaHighPressureUnitLabel.TabIndex = 48;
            this._ospreyMcaHighPressureUnitLabel.Text = "mbar";
            // 
            // _mcaHighCalPressureTextBox
            // 
            this._mcaHighCalPressureTextBox.Location = new System.Drawing.Point(382, 24);
            this._mcaHighCalPressureTextBox.Name = "_mcaHighCalPressureTextBox";
            this._mcaHighCalPressureTextBox.Size = new System.Drawing.Size(114, 20);
            this._mcaHighCalPressureTextBox.TabIndex = 2;
            // 
            // _mcaCustomerCalLowButton
            // 
            this._mcaCustomerCalLowButton.Location = new System.Drawing.Point(142, 21);
            this._mcaCustomerCalLowButton.Name = "_mcaCustomerCalLowButton";
            this._mcaCustomerCalLowButton.Size = new System.Drawing.Size(114, 27);
            this._mcaCustomerCalLowButton.TabIndex = 1;
            this._mcaCustomerCalLowButton.Text = "Cal. Low";
            this._mcaCustomerCalLowButton.UseVisualStyleBackColor = true;
            this._mcaCustomerCalLowButton.Click += new System.EventHandler(this.Mca_OnLowCalButtonClicked);
            // 
            // _mcaCalHighButton
            // 
            this._mcaCalHighButton.Location = new System.Drawing.Point(262, 21);
            this._mcaCalHighButton.Name = "_mcaCalHighButton";
            this._mcaCalHighButton.Size = new System.Drawing.Size(114, 27);
            this._mcaCalHighButton.TabIndex = 3;
            this._mcaCalHighButton.Text = "Cal. High";
            this._mcaCalHighButton.UseVisualStyleBackColor = true;
            this._mcaCalHighButton.Click += new System.EventHandler(this.Mca_OnCalHighButtonClicked);
            // 
            // _mcaZeroOffsetButton
            // 
            this._mcaZeroOffsetButton.Location = new System.Drawing.Point(22, 21);
            this._mcaZeroOffsetButton.Name = "_mcaZeroOffsetButton";
            this._mcaZeroOffsetButton.Size = new System.Drawing.Size(114, 27);
            this._mcaZeroOffsetButton.TabIndex = 0;
            this._mcaZeroOffsetButton.Text = "Zero Offset";
            this._mcaZeroOffsetButton.UseVisualStyleBackColor = true;
            this._mcaZeroOffsetButton.Click += new System.EventHandler(this.Mca_OnZeroOffsetButtonClicked);
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this._mcaSerialNumberTextBox);
            this.groupBox26.Location = new System.Drawing.Point(15, 28);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(291, 53);
            this.groupBox26.TabIndex = 46;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "Osprey MCA Serial Number";
            // 
            // _mcaSerialNumberTextBox
            // 
            this._mcaSerialNumberTextBox.Location = new System.Drawing.Point(9, 20);
            this._mcaSerialNumberTextBox.Name = "_mcaSerialNumberTextBox";
            this._mcaSerialNumberTextBox.Size = new System.Drawing.Size(269, 20);
            this._mcaSerialNumberTextBox.TabIndex = 0;
            this._mcaSerialNumberTextBox.TextChanged += new System.EventHandler(this.McaSerialNumberTextChanged);
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this._mcaReadPressureButton);
            this.groupBox28.Controls.Add(this._mcaSensorComboBox);
            this.groupBox28.Location = new System.Drawing.Point(321, 28);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.Size = new System.Drawing.Size(490, 53);
            this.groupBox28.TabIndex = 45;
            this.groupBox28.TabStop = false;
            this.groupBox28.Text = "Channel";
            // 
            // _mcaReadPressureButton
            // 
            this._mcaReadPressureButton.Location = new System.Drawing.Point(278, 16);
            this._mcaReadPressureButton.Name = "_mcaReadPressureButton";
            this._mcaReadPressureButton.Size = new System.Drawing.Size(114, 27);
            this._mcaReadPressureButton.TabIndex = 1;
            this._mcaReadPressureButton.Text = "Read Pressure";
            this._mcaReadPressureButton.UseVisualStyleBackColor = true;
            this._mcaReadPressureButton.Click += new System.EventHandler(this.Mca_OnReadPressureButtonClick);
            // 
            // _finalTestTab
            // 
            this._finalTestTab.Controls.Add(this.groupBox1);
            this._finalTestTab.Location = new System.Drawing.Point(4, 22);
            this._finalTestTab.Name = "_finalTestTab";
            this._finalTestTab.Size = new System.Drawing.Size(860, 389);
            this._finalTestTab.TabIndex = 9;
            this._finalTestTab.Text = "Final Test";
            this._finalTestTab.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._finaUnitInitialisationGroupBox);
            this.groupBox1.Controls.Add(this._finalConfigurationGroupBox);
            this.groupBox1.Controls.Add(this._finalSensorTestsGroupBox);
            this.groupBox1.Controls.Add(this._finalUnitTestsGroupBox);
            this.groupBox1.Location = new System.Drawing.Point(17, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(829, 364);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Final Test Commands";
            // 
            // _finaUnitInitialisationGroupBox
            // 
            this._finaUnitInitialisationGroupBox.Controls.Add(this._finalPowerDownButton);
            this._finaUnitInitialisationGroupBox.Controls.Add(this._finalFactoryModeOnButton);
            this._finaUnitInitialisationGroupBox.Controls.Add(this._finalSerialPortReconnectButton);
            this._finaUnitInitialisationGroupBox.Location = new System.Drawing.Point(19, 20);
            this._finaUnitInitialisationGroupBox.Name = "_finaUnitInitialisationGroupBox";
            this._finaUnitInitialisationGroupBox.Size = new System.Drawing.Size(792, 63);
            this._finaUnitInitialisationGroupBox.TabIndex = 3;
            this._finaUnitInitialisationGroupBox.TabStop = false;
            this._finaUnitInitialisationGroupBox.Text = "Unit Initialisation";
            // 
            // _finalPowerDownButton
            // 
            this._finalPowerDownButton.Location = new System.Drawing.Point(291, 19);
            this._finalPowerDownButton.Name = "_finalPowerDownButton";
            this._finalPowerDownButton.Size = new System.Drawing.Size(120, 30);
            this._finalPowerDownButton.TabIndex = 4;
            this._finalPowerDownButton.Text = "Power Unit Down";
            this._finalPowerDownButton.UseVisualStyleBackColor = true;
            this._finalPowerDownButton.Click += new System.EventHandler(this.Common_PowerDownButtonClicked);
            // 
            // _finalFactoryModeOnButton
            // 
            this._finalFactoryModeOnButton.Location = new System.Drawing.Point(13, 19);
            this._finalFactoryModeOnButton.Name = "_finalFactoryModeOnButton";
            this._finalFactoryModeOnButton.Size = new System.Drawing.Size(120, 30);
            this._finalFactoryModeOnButton.TabIndex = 3;
            this._finalFactoryModeOnButton.Text = "Factory Mode ON";
            this._finalFactoryModeOnButton.UseVisualStyleBackColor = true;
            this._finalFactoryModeOnButton.Click += new System.EventHandler(this.Common_FactoryModeOnClicked);
            // 
            // _finalSerialPortReconnectButton
            // 
            this._finalSerialPortReconnectButton.Location = new System.Drawing.Point(139, 19);
            this._finalSerialPortReconnectButton.Name = "_finalSerialPortReconnectButton";
            this._finalSerialPortReconnectButton.Size = new System.Drawing.Size(120, 30);
            this._finalSerialPortReconnectButton.TabIndex = 2;
            this._finalSerialPortReconnectButton.Text = "Serial Port Reconnect";
            this._finalSerialPortReconnectButton.UseVisualStyleBackColor = true;
            this._finalSerialPortReconnectButton.Click += new System.EventHandler(this._ospreyComPort_SelectionChangeCommitted);
            // 
            // _finalConfigurationGroupBox
            // 
            this._finalConfigurationGroupBox.Controls.Add(this._finalClearErrorLogButton);
            this._finalConfigurationGroupBox.Controls.Add(this._finalLocaleComboBox);
            this._finalConfigurationGroupBox.Controls.Add(this.label9);
            this._finalConfigurationGroupBox.Controls.Add(this._finalFactoryModeOffButton);
            this._finalConfigurationGroupBox.Controls.Add(this._finalConfigureSettingsButton);
            this._finalConfigurationGroupBox.Controls.Add(this._finalNewBatteryButton);
            this._finalConfigurationGroupBox.Location = new System.Drawing.Point(19, 230);
            this._finalConfigurationGroupBox.Name = "_finalConfigurationGroupBox";
            this._finalConfigurationGroupBox.Size = new System.Drawing.Size(792, 66);
            this._finalConfigurationGroupBox.TabIndex = 2;
            this._finalConfigurationGroupBox.TabStop = false;
            this._finalConfigurationGroupBox.Text = "Configuration";
            // 
            // _finalClearErrorLogButton
            // 
            this._finalClearErrorLogButton.Location = new System.Drawing.Point(543, 21);
            this._finalClearErrorLogButton.Name = "_finalClearErrorLogButton";
            this._finalClearErrorLogButton.Size = new System.Drawing.Size(120, 30);
            this._finalClearErrorLogButton.TabIndex = 3;
            this._finalClearErrorLogButton.Text = "Clear Error Log";
            this._finalClearErrorLogButton.UseVisualStyleBackColor = true;
            this._finalClearErrorLogButton.Click += new System.EventHandler(this.Common_ClearErrorLogButtonClicked);
            // 
            // _finalLocaleComboBox
            // 
            this._finalLocaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._finalLocaleComboBox.FormattingEnabled = true;
            this._finalLocaleComboBox.Location = new System.Drawing.Point(65, 26);
            this._finalLocaleComboBox.Name = "_finalLocaleComboBox";
            this._finalLocaleComboBox.Size = new System.Drawing.Size(216, 21);
            this._finalLocaleComboBox.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(11, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Locale";
            // 
            // _finalFactoryModeOffButton
            // 
            this._finalFactoryModeOffButton.Location = new System.Drawing.Point(669, 21);
            this._finalFactoryModeOffButton.Name = "_finalFactoryModeOffButton";
            this._finalFactoryModeOffButton.Size = new System.Drawing.Size(120, 30);
            this._finalFactoryModeOffButton.TabIndex = 0;
            this._finalFactoryModeOffButton.Text = "Factory Mode Off";
            this._finalFactoryModeOffButton.UseVisualStyleBackColor = true;
            this._finalFactoryModeOffButton.Click += new System.EventHandler(this.Common_FactoryModeOffClicked);
            // 
            // _finalConfigureSettingsButton
            // 
            this._finalConfigureSettingsButton.Location = new System.Drawing.Point(291, 21);
            this._finalConfigureSettingsButton.Name = "_finalConfigureSettingsButton";
            this._finalConfigureSettingsButton.Size = new System.Drawing.Size(120, 30);
            this._finalConfigureSettingsButton.TabIndex = 0;
            this._finalConfigureSettingsButton.Text = "Configure Settings";
            this._finalConfigureSettingsButton.UseVisualStyleBackColor = true;
            this._finalConfigureSettingsButton.Click += new System.EventHandler(this.Common_ConfigureSettingsButtonClicked);
            // 
            // _finalNewBatteryButton
            // 
            this._finalNewBatteryButton.Location = new System.Drawing.Point(417, 21);
            this._finalNewBatteryButton.Name = "_finalNewBatteryButton";
            this._finalNewBatteryButton.Size = new System.Drawing.Size(120, 30);
            this._finalNewBatteryButton.TabIndex = 0;
            this._finalNewBatteryButton.Text = "New Battery";
            this._finalNewBatteryButton.UseVisualStyleBackColor = true;
            this._finalNewBatteryButton.Click += new System.EventHandler(this.Common_NewBatteryClicked);
            // 
            // _finalSensorTestsGroupBox
            // 
            this._finalSensorTestsGroupBox.Controls.Add(this._finalTestReadImage);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalHighCalUnit);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalHighCalTextBox);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalTestReadButton);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalCalAndTestImage);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalHighCalButton);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalCalAndTestButton);
            this._finalSensorTestsGroupBox.Controls.Add(this._finalCalLowButton);
            this._finalSensorTestsGroupBox.Location = new System.Drawing.Point(19, 160);
            this._finalSensorTestsGroupBox.Name = "_finalSensorTestsGroupBox";
            this._finalSensorTestsGroupBox.Size = new System.Drawing.Size(792, 66);
            this._finalSensorTestsGroupBox.TabIndex = 2;
            this._finalSensorTestsGroupBox.TabStop = false;
            this._finalSensorTestsGroupBox.Text = "Sensor Tests (Built-in Sensor)";
            // 
            // _finalTestReadImage
            // 
            this._finalTestReadImage.ErrorImage = null;
            this._finalTestReadImage.Image = global::PCAT.Images.TestFailed;
            this._finalTestReadImage.InitialImage = global::PCAT.Images.TestFailed;
            this._finalTestReadImage.Location = new System.Drawing.Point(669, 25);
            this._finalTestReadImage.Name = "_finalTestReadImage";
            this._finalTestReadImage.Size = new System.Drawing.Size(16, 16);
            this._finalTestReadImage.TabIndex = 5;
            this._finalTestReadImage.TabStop = false;
            // 
            // _finalHighCalUnit
            // 
            this._finalHighCalUnit.AutoSize = true;
            this._finalHighCalUnit.Location = new System.Drawing.Point(507, 28);
            this._finalHighCalUnit.Name = "_finalHighCalUnit";
            this._finalHighCalUnit.Size = new System.Drawing.Size(30, 13);
            this._finalHighCalUnit.TabIndex = 4;
            this._finalHighCalUnit.Text = "UoM";
            // 
            // _finalHighCalTextBox
            // 
            this._finalHighCalTextBox.Location = new System.Drawing.Point(417, 25);
            this._finalHighCalTextBox.Name = "_finalHighCalTextBox";
            this._finalHighCalTextBox.Size = new System.Drawing.Size(84, 20);
            this._finalHighCalTextBox.TabIndex = 3;
            // 
            // _finalTestReadButton
            // 
            this._finalTestReadButton.Location = new System.Drawing.Point(543, 19);
            this._finalTestReadButton.Name = "_finalTestReadButton";
            this._finalTestReadButton.Size = new System.Drawing.Size(120, 30);
            this._finalTestReadButton.TabIndex = 0;
            this._finalTestReadButton.Text = "Test Read";
            this._finalTestReadButton.UseVisualStyleBackColor = true;
            this._finalTestReadButton.Click += new System.EventHandler(this.Common_TestReadButtonClicked);
            // 
            // _finalCalAndTestImage
            // 
            this._finalCalAndTestImage.ErrorImage = null;
            this._finalCalAndTestImage.Image = global::PCAT.Images.TestFailed;
            this._finalCalAndTestImage.InitialImage = global::PCAT.Images.TestFailed;
            this._finalCalAndTestImage.Location = new System.Drawing.Point(265, 25);
            this._finalCalAndTestImage.Name = "_finalCalAndTestImage";
            this._finalCalAndTestImage.Size = new System.Drawing.Size(16, 16);
            this._finalCalAndTestImage.TabIndex = 1;
            this._finalCalAndTestImage.TabStop = false;
            // 
            // _finalHighCalButton
            // 
            this._finalHighCalButton.Location = new System.Drawing.Point(291, 19);
            this._finalHighCalButton.Name = "_finalHighCalButton";
            this._finalHighCalButton.Size = new System.Drawing.Size(120, 30);
            this._finalHighCalButton.TabIndex = 0;
            this._finalHighCalButton.Text = "Cal. High";
            this._finalHighCalButton.UseVisualStyleBackColor = true;
            this._finalHighCalButton.Click += new System.EventHandler(this.Final_HighCalButtonClicked);
            // 
            // _finalCalAndTestButton
            // 
            this._finalCalAndTestButton.Location = new System.Drawing.Point(139, 19);
            this._finalCalAndTestButton.Name = "_finalCalAndTestButton";
            this._finalCalAndTestButton.Size = new System.Drawing.Size(120, 30);
            this._finalCalAndTestButton.TabIndex = 0;
            this._finalCalAndTestButton.Text = "Cal. && Test";
            this._finalCalAndTestButton.UseVisualStyleBackColor = true;
            this._finalCalAndTestButton.Click += new System.EventHandler(this.Common_CalAndTestButtonClicked);
            // 
            // _finalCalLowButton
            // 
            this._finalCalLowButton.Location = new System.Drawing.Point(13, 19);
            this._finalCalLowButton.Name = "_finalCalLowButton";
            this._finalCalLowButton.Size = new System.Drawing.Size(120, 30);
            this._finalCalLowButton.TabIndex = 0;
            this._finalCalLowButton.Text = "Cal. Low";
            this._finalCalLowButton.UseVisualStyleBackColor = true;
            this._finalCalLowButton.Click += new System.EventHandler(this.Final_OnCalLowButtonClicked);
            // 
            // _finalUnitTestsGroupBox
            // 
            this._finalUnitTestsGroupBox.Controls.Add(this._finalOrientationCalButton);
            this._finalUnitTestsGroupBox.Controls.Add(this._finalGPSTestButton);
            this._finalUnitTestsGroupBox.Controls.Add(this._finalOrientationCalImage);
            this._finalUnitTestsGroupBox.Controls.Add(this._finalFullSelfTestButton);
            this._finalUnitTestsGroupBox.Controls.Add(this._finalFullSelfTestImage);
            this._finalUnitTestsGroupBox.Location = new System.Drawing.Point(19, 90);
            this._finalUnitTestsGroupBox.Name = "_finalUnitTestsGroupBox";
            this._finalUnitTestsGroupBox.Size = new System.Drawing.Size(792, 63);
            this._finalUnitTestsGroupBox.TabIndex = 2;
            this._finalUnitTestsGroupBox.TabStop = false;
            this._finalUnitTestsGroupBox.Text = "Unit Tests";
            // 
            // _finalOrientationCalButton
            // 
            this._finalOrientationCalButton.Location = new System.Drawing.Point(291, 19);
            this._finalOrientationCalButton.Name = "_finalOrientationCalButton";
            this._finalOrientationCalButton.Size = new System.Drawing.Size(120, 30);
            this._finalOrientationCalButton.TabIndex = 0;
            this._finalOrientationCalButton.Text = "Orientation Cal.";
            this._finalOrientationCalButton.UseVisualStyleBackColor = true;
            this._finalOrientationCalButton.Click += new System.EventHandler(this.Common_OrientationCalButtonClicked);
            // 
            // _finalGPSTestButton
            // 
            this._finalGPSTestButton.Location = new System.Drawing.Point(13, 19);
            this._finalGPSTestButton.Name = "_finalGPSTestButton";
            this._finalGPSTestButton.Size = new System.Drawing.Size(120, 30);
            this._finalGPSTestButton.TabIndex = 2;
            this._finalGPSTestButton.Text = "Test GPS";
            this._finalGPSTestButton.UseVisualStyleBackColor = true;
            this._finalGPSTestButton.Click += new System.EventHandler(this.Common_TestGPSButtonClicked);
            // 
            // _finalOrientationCalImage
            // 
            this._finalOrientationCalImage.ErrorImage = null;
            this._finalOrientationCalImage.Image = global::PCAT.Images.TestFailed;
            this._finalOrientationCalImage.InitialImage = global::PCAT.Images.TestFailed;
            this._finalOrientationCalImage.Location = new System.Drawing.Point(425, 26);
            this._finalOrientationCalImage.Name = "_finalOrientationCalImage";
            this._finalOrientationCalImage.Size = new System.Drawing.Size(16, 16);
            this._finalOrientationCalImage.TabIndex = 1;
            this._finalOrientationCalImage.TabStop = false;
            // 
            // _finalFullSelfTestButton
            // 
            this._finalFullSelfTestButton.Location = new System.Drawing.Point(139, 19);
            this._finalFullSelfTestButton.Name = "_finalFullSelfTestButton";
            this._finalFullSelfTestButton.Size = new System.Drawing.Size(120, 30);
            this._finalFullSelfTestButton.TabIndex = 0;
            this._finalFullSelfTestButton.Text = "Full Self Test";
            this._finalFullSelfTestButton.UseVisualStyleBackColor = true;
            this._finalFullSelfTestButton.Click += new System.EventHandler(this.Final_FullTestButtonClicked);
            // 
            // _finalFullSelfTestImage
            // 
            this._finalFullSelfTestImage.ErrorImage = null;
            this._finalFullSelfTestImage.Image = global::PCAT.Images.TestFailed;
            this._finalFullSelfTestImage.InitialImage = global::PCAT.Images.TestFailed;
            this._finalFullSelfTestImage.Location = new System.Drawing.Point(265, 26);
            this._finalFullSelfTestImage.Name = "_finalFullSelfTestImage";
            this._finalFullSelfTestImage.Size = new System.Drawing.Size(16, 16);
            this._finalFullSelfTestImage.TabIndex = 1;
            this._finalFullSelfTestImage.TabStop = false;
            // 
            // _returnsTab
            // 
            this._returnsTab.Controls.Add(this._returnsOtherCommandsGroupBox);
            this._returnsTab.Controls.Add(this._returnsConfigurationSection);
            this._returnsTab.Controls.Add(this._returns2ndTestsSections);
            this._returnsTab.Controls.Add(this._returnsCalibrationTests);
            this._returnsTab.Controls.Add(this._returnsInitalTestsSection);
            this._returnsTab.Location = new System.Drawing.Point(4, 22);
            this._returnsTab.Name = "_returnsTab";
            this._returnsTab.Padding = new System.Windows.Forms.Padding(3);
            this._returnsTab.Size = new System.Drawing.Size(860, 389);
            this._returnsTab.TabIndex = 10;
            this._returnsTab.Text = "Returns";
            this._returnsTab.UseVisualStyleBackColor = true;
            // 
            // _returnsOtherCommandsGroupBox
            // 
            this._returnsOtherCommandsGroupBox.Controls.Add(this._returnsDonorSensorWipeButton);
            this._returnsOtherCommandsGroupBox.Controls.Add(this._returnsResetBatteryFlagButton);
            this._returnsOtherCommandsGroupBox.Location = new System.Drawing.Point(20, 299);
            this._returnsOtherCommandsGroupBox.Name = "_returnsOtherCommandsGroupBox";
            this._returnsOtherCommandsGroupBox.Size = new System.Drawing.Size(819, 73);
            this._returnsOtherCommandsGroupBox.TabIndex = 7;
            this._returnsOtherCommandsGroupBox.TabStop = false;
            this._returnsOtherCommandsGroupBox.Text = "Other Commands";
            // 
            // _returnsDonorSensorWipeButton
            // 
            this._returnsDonorSensorWipeButton.BackColor = System.Drawing.Color.Transparent;
            this._returnsDonorSensorWipeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._returnsDonorSensorWipeButton.Location = new System.Drawing.Point(309, 27);
            this._returnsDonorSensorWipeButton.Name = "_returnsDonorSensorWipeButton";
            this._returnsDonorSensorWipeButton.Size = new System.Drawing.Size(244, 27);
            this._returnsDonorSensorWipeButton.TabIndex = 1;
            this._returnsDonorSensorWipeButton.Text = "Donor Sensor Wipe";
            this._returnsDonorSensorWipeButton.UseVisualStyleBackColor = false;
            this._returnsDonorSensorWipeButton.Click += new System.EventHandler(this.Returns_DonorSensorWipeButtonClicked);
            // 
            // _returnsResetBatteryFlagButton
            // 
            this._returnsResetBatteryFlagButton.BackColor = System.Drawing.Color.Transparent;
            this._returnsResetBatteryFlagButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._returnsResetBatteryFlagButton.Location = new System.Drawing.Point(15, 27);
            this._returnsResetBatteryFlagButton.Name = "_returnsResetBatteryFlagButton";
            this._returnsResetBatteryFlagButton.Size = new System.Drawing.Size(244, 27);
            this._returnsResetBatteryFlagButton.TabIndex = 0;
            this._returnsResetBatteryFlagButton.Text = "Reset Battery Warning Flag";
            this._returnsResetBatteryFlagButton.UseVisualStyleBackColor = false;
            this._returnsResetBatteryFlagButton.Click += new System.EventHandler(this.Returns_ResetBatteryFlagButtonClicked);
            // 
            // _returnsConfigurationSection
            // 
            this._returnsConfigurationSection.Controls.Add(this._returnsClearErrorLogButton2);
            this._returnsConfigurationSection.Controls.Add(this._returnsLocaleComboBox);
            this._returnsConfigurationSection.Controls.Add(this.label10);
            this._returnsConfigurationSection.Controls.Add(this._returnsFactoryModeOffButton);
            this._returnsConfigurationSection.Controls.Add(this._returnsConfigureSettingsButton);
            this._returnsConfigurationSection.Controls.Add(this._returnsNewBatteryButton);
            this._returnsConfigurationSection.Location = new System.Drawing.Point(20, 230);
            this._returnsConfigurationSection.Name = "_returnsConfigurationSection";
            this._returnsConfigurationSection.Size = new System.Drawing.Size(819, 63);
            this._returnsConfigurationSection.TabIndex = 6;
            this._returnsConfigurationSection.TabStop = false;
            this._returnsConfigurationSection.Text = "Configuration";
            // 
            // _returnsClearErrorLogButton2
            // 
            this._returnsClearErrorLogButton2.Location = new System.Drawing.Point(549, 19);
            this._returnsClearErrorLogButton2.Name = "_returnsClearErrorLogButton2";
            this._returnsClearErrorLogButton2.Size = new System.Drawing.Size(120, 30);
            this._returnsClearErrorLogButton2.TabIndex = 3;
            this._returnsClearErrorLogButton2.Text = "Clear Error Log";
            this._returnsClearErrorLogButton2.UseVisualStyleBackColor = true;
            this._returnsClearErrorLogButton2.Click += new System.EventHandler(this.Common_ClearErrorLogButtonClicked);
            // 
            // _returnsLocaleComboBox
            // 
            this._returnsLocaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._returnsLocaleComboBox.FormattingEnabled = true;
            this._returnsLocaleComboBox.Location = new System.Drawing.Point(65, 23);
            this._returnsLocaleComboBox.Name = "_returnsLocaleComboBox";
            this._returnsLocaleComboBox.Size = new System.Drawing.Size(216, 21);
            this._returnsLocaleComboBox.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(11, 26);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(45, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "Locale";
            // 
            // _returnsFactoryModeOffButton
            // 
            this._returnsFactoryModeOffButton.Location = new System.Drawing.Point(669, 19);
            this._returnsFactoryModeOffButton.Name = "_returnsFactoryModeOffButton";
            this._returnsFactoryModeOffButton.Size = new System.Drawing.Size(120, 30);
            this._returnsFactoryModeOffButton.TabIndex = 0;
            this._returnsFactoryModeOffButton.Text = "Factory Mode Off";
            this._returnsFactoryModeOffButton.UseVisualStyleBackColor = true;
            this._returnsFactoryModeOffButton.Click += new System.EventHandler(this.Common_FactoryModeOffClicked);
            // 
            // _returnsConfigureSettingsButton
            // 
            this._returnsConfigureSettingsButton.Location = new System.Drawing.Point(309, 19);
            this._returnsConfigureSettingsButton.Name = "_returnsConfigureSettingsButton";
            this._returnsConfigureSettingsButton.Size = new System.Drawing.Size(120, 30);
            this._returnsConfigureSettingsButton.TabIndex = 0;
            this._returnsConfigureSettingsButton.Text = "Configure Settings";
            this._returnsConfigureSettingsButton.UseVisualStyleBackColor = true;
            this._returnsConfigureSettingsButton.Click += new System.EventHandler(this.Common_ConfigureSettingsButtonClicked);
            // 
            // _returnsNewBatteryButton
            // 
            this._returnsNewBatteryButton.Location = new System.Drawing.Point(429, 19);
            this._returnsNewBatteryButton.Name = "_returnsNewBatteryButton";
            this._returnsNewBatteryButton.Size = new System.Drawing.Size(120, 30);
            this._returnsNewBatteryButton.TabIndex = 0;
            this._returnsNewBatteryButton.Text = "New Battery";
            this._returnsNewBatteryButton.UseVisualStyleBackColor = true;
            this._returnsNewBatteryButton.Click += new System.EventHandler(this.Common_NewBatteryClicked);
            // 
            // _returns2ndTestsSections
            // 
            this._returns2ndTestsSections.Controls.Add(this._returnsFullSelfTestWithoutMcaButton);
            this._returns2ndTestsSections.Controls.Add(this._returnsFullSelfTestWithoutMCAImage);
            this._returns2ndTestsSections.Controls.Add(this._returnsSerialPortReconnectButton);
            this._returns2ndTestsSections.Controls.Add(this._returnsTestReadImage1);
            this._returns2ndTestsSections.Controls.Add(this._returnsTestReadButton1);
            this._returns2ndTestsSections.Controls.Add(this._returnsOrientationCalButton);
            this._returns2ndTestsSections.Controls.Add(this._returnsOrientationCalImage);
            this._returns2ndTestsSections.Controls.Add(this._returnsFullSelfTestWithMcaButton);
            this._returns2ndTestsSections.Controls.Add(this._returnsFullSelfTestWithMCAImage);
            this._returns2ndTestsSections.Location = new System.Drawing.Point(20, 90);
            this._returns2ndTestsSections.Name = "_returns2ndTestsSections";
            this._returns2ndTestsSections.Size = new System.Drawing.Size(819, 63);
            this._returns2ndTestsSections.TabIndex = 5;
            this._returns2ndTestsSections.TabStop = false;
            this._returns2ndTestsSections.Text = "2nd set of tests";
            // 
            // _returnsFullSelfTestWithoutMcaButton
            // 
            this._returnsFullSelfTestWithoutMcaButton.Location = new System.Drawing.Point(359, 19);
            this._returnsFullSelfTestWithoutMcaButton.Name = "_returnsFullSelfTestWithoutMcaButton";
            this._returnsFullSelfTestWithoutMcaButton.Size = new System.Drawing.Size(156, 30);
            this._returnsFullSelfTestWithoutMcaButton.TabIndex = 8;
            this._returnsFullSelfTestWithoutMcaButton.Text = "Full Self Test (Without MCA)";
            this._returnsFullSelfTestWithoutMcaButton.UseVisualStyleBackColor = true;
            this._returnsFullSelfTestWithoutMcaButton.Click += new System.EventHandler(this.Returns_SelfTestClickWithoutMCA);
            // 
            // _returnsFullSelfTestWithoutMCAImage
            // 
            this._returnsFullSelfTestWithoutMCAImage.ErrorImage = null;
            this._returnsFullSelfTestWithoutMCAImage.Image = global::PCAT.Images.TestFailed;
            this._returnsFullSelfTestWithoutMCAImage.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsFullSelfTestWithoutMCAImage.Location = new System.Drawing.Point(521, 26);
            this._returnsFullSelfTestWithoutMCAImage.Name = "_returnsFullSelfTestWithoutMCAImage";
            this._returnsFullSelfTestWithoutMCAImage.Size = new System.Drawing.Size(16, 16);
            this._returnsFullSelfTestWithoutMCAImage.TabIndex = 9;
            this._returnsFullSelfTestWithoutMCAImage.TabStop = false;
            // 
            // _returnsSerialPortReconnectButton
            // 
            this._returnsSerialPortReconnectButton.Location = new System.Drawing.Point(545, 19);
            this._returnsSerialPortReconnectButton.Name = "_returnsSerialPortReconnectButton";
            this._returnsSerialPortReconnectButton.Size = new System.Drawing.Size(120, 30);
            this._returnsSerialPortReconnectButton.TabIndex = 8;
            this._returnsSerialPortReconnectButton.Text = "Serial Port Reconnect";
            this._returnsSerialPortReconnectButton.UseVisualStyleBackColor = true;
            this._returnsSerialPortReconnectButton.Click += new System.EventHandler(this._ospreyComPort_SelectionChangeCommitted);
            // 
            // _returnsTestReadImage1
            // 
            this._returnsTestReadImage1.ErrorImage = null;
            this._returnsTestReadImage1.Image = global::PCAT.Images.TestFailed;
            this._returnsTestReadImage1.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsTestReadImage1.Location = new System.Drawing.Point(797, 25);
            this._returnsTestReadImage1.Name = "_returnsTestReadImage1";
            this._returnsTestReadImage1.Size = new System.Drawing.Size(16, 16);
            this._returnsTestReadImage1.TabIndex = 7;
            this._returnsTestReadImage1.TabStop = false;
            // 
            // _returnsTestReadButton1
            // 
            this._returnsTestReadButton1.Location = new System.Drawing.Point(671, 19);
            this._returnsTestReadButton1.Name = "_returnsTestReadButton1";
            this._returnsTestReadButton1.Size = new System.Drawing.Size(120, 30);
            this._returnsTestReadButton1.TabIndex = 6;
            this._returnsTestReadButton1.Text = "Test Read";
            this._returnsTestReadButton1.UseVisualStyleBackColor = true;
            this._returnsTestReadButton1.Click += new System.EventHandler(this.Common_TestReadButtonClicked);
            // 
            // _returnsOrientationCalButton
            // 
            this._returnsOrientationCalButton.Location = new System.Drawing.Point(13, 19);
            this._returnsOrientationCalButton.Name = "_returnsOrientationCalButton";
            this._returnsOrientationCalButton.Size = new System.Drawing.Size(120, 30);
            this._returnsOrientationCalButton.TabIndex = 0;
            this._returnsOrientationCalButton.Text = "Orientation Cal.";
            this._returnsOrientationCalButton.UseVisualStyleBackColor = true;
            this._returnsOrientationCalButton.Click += new System.EventHandler(this.Common_OrientationCalButtonClicked);
            // 
            // _returnsOrientationCalImage
            // 
            this._returnsOrientationCalImage.ErrorImage = null;
            this._returnsOrientationCalImage.Image = global::PCAT.Images.TestFailed;
            this._returnsOrientationCalImage.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsOrientationCalImage.Location = new System.Drawing.Point(143, 26);
            this._returnsOrientationCalImage.Name = "_returnsOrientationCalImage";
            this._returnsOrientationCalImage.Size = new System.Drawing.Size(16, 16);
            this._returnsOrientationCalImage.TabIndex = 1;
            this._returnsOrientationCalImage.TabStop = false;
            // 
            // _returnsFullSelfTestWithMcaButton
            // 
            this._returnsFullSelfTestWithMcaButton.Location = new System.Drawing.Point(170, 19);
            this._returnsFullSelfTestWithMcaButton.Name = "_returnsFullSelfTestWithMcaButton";
            this._returnsFullSelfTestWithMcaButton.Size = new System.Drawing.Size(156, 30);
            this._returnsFullSelfTestWithMcaButton.TabIndex = 0;
            this._returnsFullSelfTestWithMcaButton.Text = "Full Self Test (With MCA)";
            this._returnsFullSelfTestWithMcaButton.UseVisualStyleBackColor = true;
            this._returnsFullSelfTestWithMcaButton.Click += new System.EventHandler(this.Returns_FullTestButtonClicked);
            // 
            // _returnsFullSelfTestWithMCAImage
            // 
            this._returnsFullSelfTestWithMCAImage.ErrorImage = null;
            this._returnsFullSelfTestWithMCAImage.Image = global::PCAT.Images.TestFailed;
            this._returnsFullSelfTestWithMCAImage.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsFullSelfTestWithMCAImage.Location = new System.Drawing.Point(332, 26);
            this._returnsFullSelfTestWithMCAImage.Name = "_returnsFullSelfTestWithMCAImage";
            this._returnsFullSelfTestWithMCAImage.Size = new System.Drawing.Size(16, 16);
            this._returnsFullSelfTestWithMCAImage.TabIndex = 1;
            this._returnsFullSelfTestWithMCAImage.TabStop = false;
            // 
            // _returnsCalibrationTests
            // 
            this._returnsCalibrationTests.Controls.Add(this._returnsTestReadImage2);
            this._returnsCalibrationTests.Controls.Add(this._returnsHighCalUnit);
            this._returnsCalibrationTests.Controls.Add(this._returnsHighCalTextBox);
            this._returnsCalibrationTests.Controls.Add(this._returnsTestReadButton2);
            this._returnsCalibrationTests.Controls.Add(this._returnsCalAndTestImage);
            this._returnsCalibrationTests.Controls.Add(this._returnsHighCalButton);
            this._returnsCalibrationTests.Controls.Add(this._returnsCalAndTestButton);
            this._returnsCalibrationTests.Controls.Add(this._returnsCalLowButton);
            this._returnsCalibrationTests.Location = new System.Drawing.Point(20, 160);
            this._returnsCalibrationTests.Name = "_returnsCalibrationTests";
            this._returnsCalibrationTests.Size = new System.Drawing.Size(819, 63);
            this._returnsCalibrationTests.TabIndex = 4;
            this._returnsCalibrationTests.TabStop = false;
            this._returnsCalibrationTests.Text = "Calibration";
            // 
            // _returnsTestReadImage2
            // 
            this._returnsTestReadImage2.ErrorImage = null;
            this._returnsTestReadImage2.Image = global::PCAT.Images.TestFailed;
            this._returnsTestReadImage2.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsTestReadImage2.Location = new System.Drawing.Point(687, 25);
            this._returnsTestReadImage2.Name = "_returnsTestReadImage2";
            this._returnsTestReadImage2.Size = new System.Drawing.Size(16, 16);
            this._returnsTestReadImage2.TabIndex = 5;
            this._returnsTestReadImage2.TabStop = false;
            // 
            // _returnsHighCalUnit
            // 
            this._returnsHighCalUnit.AutoSize = true;
            this._returnsHighCalUnit.Location = new System.Drawing.Point(525, 28);
            this._returnsHighCalUnit.Name = "_returnsHighCalUnit";
            this._returnsHighCalUnit.Size = new System.Drawing.Size(30, 13);
            this._returnsHighCalUnit.TabIndex = 4;
            this._returnsHighCalUnit.Text = "UoM";
            // 
            // _returnsHighCalTextBox
            // 
            this._returnsHighCalTextBox.Location = new System.Drawing.Point(435, 25);
            this._returnsHighCalTextBox.Name = "_returnsHighCalTextBox";
            this._returnsHighCalTextBox.Size = new System.Drawing.Size(84, 20);
            this._returnsHighCalTextBox.TabIndex = 3;
            // 
            // _returnsTestReadButton2
            // 
            this._returnsTestReadButton2.Location = new System.Drawing.Point(561, 19);
            this._returnsTestReadButton2.Name = "_returnsTestReadButton2";
            this._returnsTestReadButton2.Size = new System.Drawing.Size(120, 30);
            this._returnsTestReadButton2.TabIndex = 0;
            this._returnsTestReadButton2.Text = "Test Read";
            this._returnsTestReadButton2.UseVisualStyleBackColor = true;
            this._returnsTestReadButton2.Click += new System.EventHandler(this.Common_TestReadButtonClicked);
            // 
            // _returnsCalAndTestImage
            // 
            this._returnsCalAndTestImage.ErrorImage = null;
            this._returnsCalAndTestImage.Image = global::PCAT.Images.TestFailed;
            this._returnsCalAndTestImage.InitialImage = global::PCAT.Images.TestFailed;
            this._returnsCalAndTestImage.Location = new System.Drawing.Point(265, 25);
            this._returnsCalAndTestImage.Name = "_returnsCalAndTestImage";
            this._returnsCalAndTestImage.Size = new System.Drawing.Size(16, 16);
            this._returnsCalAndTestImage.TabIndex = 1;
            this._returnsCalAndTestImage.TabStop = false;
            // 
            // _returnsHighCalButton
            // 
            this._returnsHighCalButton.Location = new System.Drawing.Point(309, 19);
            this._returnsHighCalButton.Name = "_returnsHighCalButton";
            this._returnsHighCalButton.Size = new System.Drawing.Size(120, 30);
            this._returnsHighCalButton.TabIndex = 0;
            this._returnsHighCalButton.Text = "Cal. High";
            this._returnsHighCalButton.UseVisualStyleBackColor = true;
            this._returnsHighCalButton.Click += new System.EventHandler(this.Returns_HighCalButtonClicked);
            // 
            // _returnsCalAndTestButton
            // 
            this._returnsCalAndTestButton.Location = new System.Drawing.Point(139, 19);
            this._returnsCalAndTestButton.Name = "_returnsCalAndTestButton";
            this._returnsCalAndTestButton.Size = new System.Drawing.Size(120, 30);
            this._returnsCalAndTestButton.TabIndex = 0;
            this._returnsCalAndTestButton.Text = "Cal. && Test";
            this._returnsCalAndTestButton.UseVisualStyleBackColor = true;
            this._returnsCalAndTestButton.Click += new System.EventHandler(this.Common_CalAndTestButtonClicked);
            // 
            // _returnsCalLowButton
            // 
            this._returnsCalLowButton.Location = new System.Drawing.Point(13, 19);
            this._returnsCalLowButton.Name = "_returnsCalLowButton";
            this._returnsCalLowButton.Size = new System.Drawing.Size(120, 30);
            this._returnsCalLowButton.TabIndex = 0;
            this._returnsCalLowButton.Text = "Cal. Low";
            this._returnsCalLowButton.UseVisualStyleBackColor = true;
            this._returnsCalLowButton.Click += new System.EventHandler(this.Osprey_OnCalLowButtonClicked);
            // 
            // _returnsInitalTestsSection
            // 
            this._returnsInitalTestsSection.Controls.Add(this._returnsClearErrorLogButton1);
            this._returnsInitalTestsSection.Controls.Add(this._returnsViewErrorLogButton);
            this._returnsInitalTestsSection.Controls.Add(this._returnsCurrentTestsButton);
            this._returnsInitalTestsSection.Controls.Add(this._returnsFactoryModeOnButton);
            this._returnsInitalTestsSection.Controls.Add(this._returnsTestGPSButton);
            this._returnsInitalTestsSection.Location = new System.Drawing.Point(20, 20);
            this._returnsInitalTestsSection.Name = "_returnsInitalTestsSection";
            this._returnsInitalTestsSection.Size = new System.Drawing.Size(819, 63);
            this._returnsInitalTestsSection.TabIndex = 3;
            this._returnsInitalTestsSection.TabStop = false;
            this._returnsInitalTestsSection.Text = "Initial Tests";
            // 
            // _returnsClearErrorLogButton1
            // 
            this._returnsClearErrorLogButton1.Location = new System.Drawing.Point(517, 19);
            this._returnsClearErrorLogButton1.Name = "_returnsClearErrorLogButton1";
            this._returnsClearErrorLogButton1.Size = new System.Drawing.Size(120, 30);
            this._returnsClearErrorLogButton1.TabIndex = 3;
            this._returnsClearErrorLogButton1.Text = "Clear Error Log";
            this._returnsClearErrorLogButton1.UseVisualStyleBackColor = true;
            this._returnsClearErrorLogButton1.Click += new System.EventHandler(this.Common_ClearErrorLogButtonClicked);
            // 
            // _returnsViewErrorLogButton
            // 
            this._returnsViewErrorLogButton.Location = new System.Drawing.Point(391, 19);
            this._returnsViewErrorLogButton.Name = "_returnsViewErrorLogButton";
            this._returnsViewErrorLogButton.Size = new System.Drawing.Size(120, 30);
            this._returnsViewErrorLogButton.TabIndex = 3;
            this._returnsViewErrorLogButton.Text = "View Error Log";
            this._returnsViewErrorLogButton.UseVisualStyleBackColor = true;
            this._returnsViewErrorLogButton.Click += new System.EventHandler(this.Returns_ViewErrorLogButtonClicked);
            // 
            // _returnsCurrentTestsButton
            // 
            this._returnsCurrentTestsButton.Location = new System.Drawing.Point(265, 19);
            this._returnsCurrentTestsButton.Name = "_returnsCurrentTestsButton";
            this._returnsCurrentTestsButton.Size = new System.Drawing.Size(120, 30);
            this._returnsCurrentTestsButton.TabIndex = 8;
            this._returnsCurrentTestsButton.Text = "Returns Current Tests";
            this._returnsCurrentTestsButton.UseVisualStyleBackColor = true;
            this._returnsCurrentTestsButton.Click += new System.EventHandler(this.Returns_CurrentTestsButtonClicked);
            // 
            // _returnsFactoryModeOnButton
            // 
            this._returnsFactoryModeOnButton.Location = new System.Drawing.Point(14, 19);
            this._returnsFactoryModeOnButton.Name = "_returnsFactoryModeOnButton";
            this._returnsFactoryModeOnButton.Size = new System.Drawing.Size(120, 30);
            this._returnsFactoryModeOnButton.TabIndex = 7;
            this._returnsFactoryModeOnButton.Tag = "silent";
            this._returnsFactoryModeOnButton.Text = "Factory Mode ON";
            this._returnsFactoryModeOnButton.UseVisualStyleBackColor = true;
            this._returnsFactoryModeOnButton.Click += new System.EventHandler(this.Common_FactoryModeOnClicked);
            // 
            // _returnsTestGPSButton
            // 
            this._returnsTestGPSButton.Location = new System.Drawing.Point(139, 19);
            this._returnsTestGPSButton.Name = "_returnsTestGPSButton";
            this._returnsTestGPSButton.Size = new System.Drawing.Size(120, 30);
            this._returnsTestGPSButton.TabIndex = 2;
            this._returnsTestGPSButton.Text = "Test GPS";
            this._returnsTestGPSButton.UseVisualStyleBackColor = true;
            this._returnsTestGPSButton.Click += new System.EventHandler(this.Common_TestGPSButtonClicked);
            // 
            // _sensorCalTab
            // 
            this._sensorCalTab.Controls.Add(this.buttonClearData);
            this._sensorCalTab.Controls.Add(this.comboSettlingDelay);
            this._sensorCalTab.Controls.Add(this.pictureCalInfo);
            this._sensorCalTab.Controls.Add(this.btnCalInfo);
            this._sensorCalTab.Controls.Add(this.btnExportData);
            this._sensorCalTab.Controls.Add(this.dataGridView1);
            this._sensorCalTab.Controls.Add(this.comboPacePressure);
            this._sensorCalTab.Controls.Add(this.btnGotoPressure);
            this._sensorCalTab.Controls.Add(this.buttonTest);
            this._sensorCalTab.Controls.Add(this.groupReadings);
            this._sensorCalTab.Controls.Add(this.groupBox31);
            this._sensorCalTab.Controls.Add(this.groupBoxSensorHeader);
            this._sensorCalTab.Controls.Add(this.chart1);
            this._sensorCalTab.Controls.Add(this.groupBox27);
            this._sensorCalTab.Location = new System.Drawing.Point(4, 22);
            this._sensorCalTab.Name = "_sensorCalTab";
            this._sensorCalTab.Size = new System.Drawing.Size(860, 389);
            this._sensorCalTab.TabIndex = 8;
            this._sensorCalTab.Text = "Sensor Cal";
            this._sensorCalTab.UseVisualStyleBackColor = true;
            this._sensorCalTab.Enter += new System.EventHandler(this.tabCalPage_Enter);
            this._sensorCalTab.Leave += new System.EventHandler(this.tabCalPage_Leave);
            // 
            // buttonClearData
            // 
            this.buttonClearData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearData.Location = new System.Drawing.Point(762, 294);
            this.buttonClearData.Name = "buttonClearData";
            this.buttonClearData.Size = new System.Drawing.Size(86, 30);
            this.buttonClearData.TabIndex = 30;
            this.buttonClearData.Text = "Clear Data";
            this.buttonClearData.UseVisualStyleBackColor = true;
            this.buttonClearData.Click += new System.EventHandler(this.buttonClearData_Click);
            // 
            // comboSettlingDelay
            // 
            this.comboSettlingDelay.AutoCompleteCustomSource.AddRange(new string[] {
            "0 secs",
            "1 sec",
            "2 secs",
            "5 secs",
            "10 secs",
            "20 secs",
            "30 secs",
            "60 secs"});
            this.comboSettlingDelay.FormattingEnabled = true;
            this.comboSettlingDelay.Items.AddRange(new object[] {
            "0 secs",
            "1 sec",
            "2 secs",
            "5 secs",
            "10 secs",
            "20 secs",
            "30 secs",
            "60 secs",
            "90 secs",
            "120 secs"});
            this.comboSettlingDelay.Location = new System.Drawing.Point(762, 102);
            this.comboSettlingDelay.Name = "comboSettlingDelay";
            this.comboSettlingDelay.Size = new System.Drawing.Size(86, 21);
            this.comboSettlingDelay.TabIndex = 29;
            // 
            // pictureCalInfo
            // 
            this.pictureCalInfo.Image = global::PCAT.Images.NotConnected;
            this.pictureCalInfo.InitialImage = global::PCAT.Images.NotConnected;
            this.pictureCalInfo.Location = new System.Drawing.Point(838, 343);
            this.pictureCalInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pictureCalInfo.Name = "pictureCalInfo";
            this.pictureCalInfo.Size = new System.Drawing.Size(16, 11);
            this.pictureCalInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCalInfo.TabIndex = 28;
            this.pictureCalInfo.TabStop = false;
            // 
            // btnCalInfo
            // 
            this.btnCalInfo.Location = new System.Drawing.Point(762, 333);
            this.btnCalInfo.Name = "btnCalInfo";
            this.btnCalInfo.Size = new System.Drawing.Size(74, 30);
            this.btnCalInfo.TabIndex = 27;
            this.btnCalInfo.Text = "Cal Info";
            this.btnCalInfo.UseVisualStyleBackColor = true;
            this.btnCalInfo.Click += new System.EventHandler(this.btnCalInfo_Click);
            // 
            // btnExportData
            // 
            this.btnExportData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportData.Location = new System.Drawing.Point(762, 256);
            this.btnExportData.Name = "btnExportData";
            this.btnExportData.Size = new System.Drawing.Size(86, 30);
            this.btnExportData.TabIndex = 26;
            this.btnExportData.Text = "Export Data";
            this.btnExportData.UseVisualStyleBackColor = true;
            this.btnExportData.Click += new System.EventHandler(this.btnExportData_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Step,
            this.Target,
            this.OspReading,
            this.PaceReading,
            this.StepDiff,
            this.PaceDiff,
            this.Threshold,
            this.Result});
            this.dataGridView1.Location = new System.Drawing.Point(21, 394);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(823, 134);
            this.dataGridView1.TabIndex = 25;
            // 
            // Step
            // 
            this.Step.HeaderText = "Step";
            this.Step.Name = "Step";
            // 
            // Target
            // 
            this.Target.HeaderText = "Target";
            this.Target.Name = "Target";
            // 
            // OspReading
            // 
            this.OspReading.HeaderText = "Osprey";
            this.OspReading.Name = "OspReading";
            // 
            // PaceReading
            // 
            this.PaceReading.HeaderText = "PACE";
            this.PaceReading.Name = "PaceReading";
            // 
            // StepDiff
            // 
            this.StepDiff.HeaderText = "Step Diff";
            this.StepDiff.Name = "StepDiff";
            // 
            // PaceDiff
            // 
            this.PaceDiff.HeaderText = "PACE Diff";
            this.PaceDiff.Name = "PaceDiff";
            // 
            // Threshold
            // 
            this.Threshold.HeaderText = "Threshold";
            this.Threshold.Name = "Threshold";
            // 
            // Result
            // 
            this.Result.HeaderText = "Result";
            this.Result.Name = "Result";
            // 
            // comboPacePressure
            // 
            this.comboPacePressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboPacePressure.FormattingEnabled = true;
            this.comboPacePressure.Location = new System.Drawing.Point(762, 216);
            this.comboPacePressure.Name = "comboPacePressure";
            this.comboPacePressure.Size = new System.Drawing.Size(86, 21);
            this.comboPacePressure.TabIndex = 24;
            // 
            // btnGotoPressure
            // 
            this.btnGotoPressure.BackColor = System.Drawing.Color.SandyBrown;
            this.btnGotoPressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGotoPressure.Location = new System.Drawing.Point(762, 138);
            this.btnGotoPressure.Name = "btnGotoPressure";
            this.btnGotoPressure.Size = new System.Drawing.Size(86, 72);
            this.btnGotoPressure.TabIndex = 23;
            this.btnGotoPressure.Text = "Set PACE Pressure (mbar)";
            this.btnGotoPressure.UseVisualStyleBackColor = false;
            this.btnGotoPressure.Click += new System.EventHandler(this.btnGotoPressure_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.BackColor = System.Drawing.Color.PowderBlue;
            this.buttonTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTest.Location = new System.Drawing.Point(762, 33);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(86, 63);
            this.buttonTest.TabIndex = 20;
            this.buttonTest.Text = "Sensor Plot with Delay";
            this.buttonTest.UseVisualStyleBackColor = false;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // groupReadings
            // 
            this.groupReadings.Controls.Add(this.label22);
            this.groupReadings.Controls.Add(this.label21);
            this.groupReadings.Controls.Add(this.lblSensorPosition);
            this.groupReadings.Controls.Add(this.lblOspreyReading);
            this.groupReadings.Controls.Add(this.lblErrorReading);
            this.groupReadings.Controls.Add(this.lblPACEReading);
            this.groupReadings.Location = new System.Drawing.Point(21, 294);
            this.groupReadings.Name = "groupReadings";
            this.groupReadings.Size = new System.Drawing.Size(192, 97);
            this.groupReadings.TabIndex = 19;
            this.groupReadings.TabStop = false;
            this.groupReadings.Text = "Live Device Readings";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(35, 64);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(40, 24);
            this.label22.TabIndex = 21;
            this.label22.Text = "Diff:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(16, 40);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(66, 24);
            this.label21.TabIndex = 20;
            this.label21.Text = "PACE:";
            // 
            // lblSensorPosition
            // 
            this.lblSensorPosition.AutoSize = true;
            this.lblSensorPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorPosition.Location = new System.Drawing.Point(7, 16);
            this.lblSensorPosition.Name = "lblSensorPosition";
            this.lblSensorPosition.Size = new System.Drawing.Size(76, 24);
            this.lblSensorPosition.TabIndex = 19;
            this.lblSensorPosition.Text = "Osprey:";
            // 
            // lblOspreyReading
            // 
            this.lblOspreyReading.AutoSize = true;
            this.lblOspreyReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOspreyReading.ForeColor = System.Drawing.Color.Teal;
            this.lblOspreyReading.Location = new System.Drawing.Point(88, 16);
            this.lblOspreyReading.Name = "lblOspreyReading";
            this.lblOspreyReading.Size = new System.Drawing.Size(45, 24);
            this.lblOspreyReading.TabIndex = 16;
            this.lblOspreyReading.Text = "N/A";
            // 
            // lblErrorReading
            // 
            this.lblErrorReading.AutoSize = true;
            this.lblErrorReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorReading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblErrorReading.Location = new System.Drawing.Point(88, 64);
            this.lblErrorReading.Name = "lblErrorReading";
            this.lblErrorReading.Size = new System.Drawing.Size(45, 24);
            this.lblErrorReading.TabIndex = 18;
            this.lblErrorReading.Text = "N/A";
            // 
            // lblPACEReading
            // 
            this.lblPACEReading.AutoSize = true;
            this.lblPACEReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPACEReading.ForeColor = System.Drawing.Color.Teal;
            this.lblPACEReading.Location = new System.Drawing.Point(88, 40);
            this.lblPACEReading.Name = "lblPACEReading";
            this.lblPACEReading.Size = new System.Drawing.Size(45, 24);
            this.lblPACEReading.TabIndex = 17;
            this.lblPACEReading.Text = "N/A";
            // 
            // groupBox31
            // 
            this.groupBox31.Controls.Add(this.label19);
            this.groupBox31.Controls.Add(this.numericTolerance);
            this.groupBox31.Controls.Add(this.numericOspreyMinmum);
            this.groupBox31.Controls.Add(this.label18);
            this.groupBox31.Controls.Add(this.label14);
            this.groupBox31.Controls.Add(this.numericSteps);
            this.groupBox31.Controls.Add(this.label17);
            this.groupBox31.Controls.Add(this.numericOspreyMaximum);
            this.groupBox31.Location = new System.Drawing.Point(21, 141);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(192, 147);
            this.groupBox31.TabIndex = 14;
            this.groupBox31.TabStop = false;
            this.groupBox31.Text = "Osprey Range Settings (MBAR)";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(49, 117);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(58, 13);
            this.label19.TabIndex = 15;
            this.label19.Text = "Tolerance:";
            // 
            // numericTolerance
            // 
            this.numericTolerance.Location = new System.Drawing.Point(113, 115);
            this.numericTolerance.Name = "numericTolerance";
            this.numericTolerance.Size = new System.Drawing.Size(67, 20);
            this.numericTolerance.TabIndex = 14;
            this.numericTolerance.ValueChanged += new System.EventHandler(this.numericOsprey_ValueChanged);
            // 
            // numericOspreyMinmum
            // 
            this.numericOspreyMinmum.DecimalPlaces = 2;
            this.numericOspreyMinmum.Location = new System.Drawing.Point(113, 54);
            this.numericOspreyMinmum.Name = "numericOspreyMinmum";
            this.numericOspreyMinmum.Size = new System.Drawing.Size(67, 20);
            this.numericOspreyMinmum.TabIndex = 8;
            this.numericOspreyMinmum.ValueChanged += new System.EventHandler(this.numericOsprey_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 86);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "Number of Steps:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(26, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(81, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Minimum Value:";
            // 
            // numericSteps
            // 
            this.numericSteps.Location = new System.Drawing.Point(113, 84);
            this.numericSteps.Name = "numericSteps";
            this.numericSteps.Size = new System.Drawing.Size(67, 20);
            this.numericSteps.TabIndex = 10;
            this.numericSteps.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.numericSteps.ValueChanged += new System.EventHandler(this.numericOsprey_ValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(23, 27);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(84, 13);
            this.label17.TabIndex = 12;
            this.label17.Text = "Maximum Value:";
            // 
            // numericOspreyMaximum
            // 
            this.numericOspreyMaximum.DecimalPlaces = 2;
            this.numericOspreyMaximum.Location = new System.Drawing.Point(113, 25);
            this.numericOspreyMaximum.Name = "numericOspreyMaximum";
            this.numericOspreyMaximum.Size = new System.Drawing.Size(67, 20);
            this.numericOspreyMaximum.TabIndex = 9;
            this.numericOspreyMaximum.Value = new decimal(new int[] {
            300,
            0,
            0,
            131072});
            this.numericOspreyMaximum.ValueChanged += new System.EventHandler(this.numericOsprey_ValueChanged);
            // 
            // groupBoxSensorHeader
            // 
            this.groupBoxSensorHeader.Controls.Add(this.comboLiveOspreyChannels);
            this.groupBoxSensorHeader.Location = new System.Drawing.Point(21, 25);
            this.groupBoxSensorHeader.Name = "groupBoxSensorHeader";
            this.groupBoxSensorHeader.Size = new System.Drawing.Size(192, 52);
            this.groupBoxSensorHeader.TabIndex = 3;
            this.groupBoxSensorHeader.TabStop = false;
            this.groupBoxSensorHeader.Text = "Osprey Sensor";
            // 
            // comboLiveOspreyChannels
            // 
            this.comboLiveOspreyChannels.FormattingEnabled = true;
            this.comboLiveOspreyChannels.Location = new System.Drawing.Point(11, 19);
            this.comboLiveOspreyChannels.Name = "comboLiveOspreyChannels";
            this.comboLiveOspreyChannels.Size = new System.Drawing.Size(169, 21);
            this.comboLiveOspreyChannels.TabIndex = 7;
            this.comboLiveOspreyChannels.SelectedIndexChanged += new System.EventHandler(this.comboLiveOspreyChannels_SelectedIndexChanged);
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.Color.Empty;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(219, 16);
            this.chart1.Name = "chart1";
            this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Bright;
            this.chart1.Size = new System.Drawing.Size(537, 372);
            this.chart1.TabIndex = 5;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            // 
            // groupBox27
            // 
            this.groupBox27.Controls.Add(this.comboPaceModules);
            this.groupBox27.Location = new System.Drawing.Point(21, 83);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(192, 52);
            this.groupBox27.TabIndex = 4;
            this.groupBox27.TabStop = false;
            this.groupBox27.Text = "PACE Module";
            // 
            // comboPaceModules
            // 
            this.comboPaceModules.Enabled = false;
            this.comboPaceModules.FormattingEnabled = true;
            this.comboPaceModules.Location = new System.Drawing.Point(11, 19);
            this.comboPaceModules.Name = "comboPaceModules";
            this.comboPaceModules.Size = new System.Drawing.Size(169, 21);
            this.comboPaceModules.TabIndex = 6;
            // 
            // timerReadFromOsprey
            // 
            this.timerReadFromOsprey.Interval = 500;
            this.timerReadFromOsprey.Tick += new System.EventHandler(this.timerReadFromOsprey_Tick);
            // 
            // _connectionsTableLayoutPanel
            // 
            this._connectionsTableLayoutPanel.ColumnCount = 8;
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 102F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 153F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 183F));
            this._connectionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 194F));
            this._connectionsTableLayoutPanel.Controls.Add(this._ospreyComPort, 1, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this.label20, 0, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this._serialLabel, 0, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this._connectedSerialNumberTextBox, 1, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this._gaugeComPort, 4, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this.label1, 3, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this._gaugeConnectionImage, 5, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this.label2, 3, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this._gaugeModelTextBox, 4, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this.label3, 6, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this._gaugeModulesComboBox, 7, 0);
            this._connectionsTableLayoutPanel.Controls.Add(this.label5, 6, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this._pcatUnitOfMeasurement, 7, 1);
            this._connectionsTableLayoutPanel.Controls.Add(this._ospreyConnectionImage, 2, 0);
            this._connectionsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._connectionsTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._connectionsTableLayoutPanel.Name = "_connectionsTableLayoutPanel";
            this._connectionsTableLayoutPanel.RowCount = 2;
            this._connectionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._connectionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this._connectionsTableLayoutPanel.Size = new System.Drawing.Size(868, 79);
            this._connectionsTableLayoutPanel.TabIndex = 0;
            // 
            // _ospreyComPort
            // 
            this._ospreyComPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._ospreyComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ospreyComPort.FormattingEnabled = true;
            this._ospreyComPort.Location = new System.Drawing.Point(105, 12);
            this._ospreyComPort.Name = "_ospreyComPort";
            this._ospreyComPort.Size = new System.Drawing.Size(82, 21);
            this._ospreyComPort.Sorted = true;
            this._ospreyComPort.TabIndex = 1;
            this._ospreyComPort.SelectionChangeCommitted += new System.EventHandler(this._ospreyComPort_SelectionChangeCommitted);
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(3, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "OSPREY Unit";
            // 
            // _serialLabel
            // 
            this._serialLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._serialLabel.AutoSize = true;
            this._serialLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._serialLabel.Location = new System.Drawing.Point(3, 55);
            this._serialLabel.Name = "_serialLabel";
            this._serialLabel.Size = new System.Drawing.Size(86, 13);
            this._serialLabel.TabIndex = 0;
            this._serialLabel.Text = "Serial Number";
            // 
            // _connectedSerialNumberTextBox
            // 
            this._connectedSerialNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._connectedSerialNumberTextBox.Location = new System.Drawing.Point(105, 52);
            this._connectedSerialNumberTextBox.Name = "_connectedSerialNumberTextBox";
            this._connectedSerialNumberTextBox.ReadOnly = true;
            this._connectedSerialNumberTextBox.Size = new System.Drawing.Size(82, 20);
            this._connectedSerialNumberTextBox.TabIndex = 2;
            // 
            // _gaugeComPort
            // 
            this._gaugeComPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._gaugeComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._gaugeComPort.FormattingEnabled = true;
            this._gaugeComPort.Location = new System.Drawing.Point(379, 12);
            this._gaugeComPort.Name = "_gaugeComPort";
            this._gaugeComPort.Size = new System.Drawing.Size(72, 21);
            this._gaugeComPort.TabIndex = 4;
            this._gaugeComPort.SelectionChangeCommitted += new System.EventHandler(this._gaugeComPort_SelectionChangeCommitted);
            this._gaugeComPort.Click += new System.EventHandler(this.OnGaugeComPortClicked);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(226, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Pressure Gauge";
            // 
            // _gaugeConnectionImage
            // 
            this._gaugeConnectionImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._gaugeConnectionImage.InitialImage = null;
            this._gaugeConnectionImage.Location = new System.Drawing.Point(465, 14);
            this._gaugeConnectionImage.Name = "_gaugeConnectionImage";
            this._gaugeConnectionImage.Size = new System.Drawing.Size(16, 16);
            this._gaugeConnectionImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._gaugeConnectionImage.TabIndex = 3;
            this._gaugeConnectionImage.TabStop = false;
            this._gaugeConnectionImage.Click += new System.EventHandler(this._ospreyConnectionImage_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(226, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Pressure Gauge Model";
            // 
            // _gaugeModelTextBox
            // 
            this._gaugeModelTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._gaugeModelTextBox.Location = new System.Drawing.Point(379, 52);
            this._gaugeModelTextBox.Name = "_gaugeModelTextBox";
            this._gaugeModelTextBox.ReadOnly = true;
            this._gaugeModelTextBox.Size = new System.Drawing.Size(72, 20);
            this._gaugeModelTextBox.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(495, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(148, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Pressure Gauge Modules";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(495, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "PCAT Unit of Measurement";
            // 
            // _ospreyConnectionImage
            // 
            this._ospreyConnectionImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._ospreyConnectionImage.InitialImage = null;
            this._ospreyConnectionImage.Location = new System.Drawing.Point(198, 14);
            this._ospreyConnectionImage.Name = "_ospreyConnectionImage";
            this._ospreyConnectionImage.Size = new System.Drawing.Size(16, 16);
            this._ospreyConnectionImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._ospreyConnectionImage.TabIndex = 3;
            this._ospreyConnectionImage.TabStop = false;
            this._ospreyConnectionImage.Click += new System.EventHandler(this._ospreyConnectionImage_Click);
            // 
            // _mainTableLayoutPanel
            // 
            this._mainTableLayoutPanel.ColumnCount = 1;
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Controls.Add(this._tabControl, 0, 1);
            this._mainTableLayoutPanel.Controls.Add(this._connectionsTableLayoutPanel, 0, 0);
            this._mainTableLayoutPanel.Controls.Add(this._consoleTableLayoutPanel, 0, 2);
            this._mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTableLayoutPanel.Location = new System.Drawing.Point(0, 24);
            this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            this._mainTableLayoutPanel.RowCount = 3;
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 421F));
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 311F));
            this._mainTableLayoutPanel.Size = new System.Drawing.Size(874, 716);
            this._mainTableLayoutPanel.TabIndex = 6;
            // 
            // _consoleTableLayoutPanel
            // 
            this._consoleTableLayoutPanel.ColumnCount = 1;
            this._consoleTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._consoleTableLayoutPanel.Controls.Add(this._consoleControlLayoutPanel, 0, 1);
            this._consoleTableLayoutPanel.Controls.Add(this._consoleTextBox, 0, 0);
            this._consoleTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._consoleTableLayoutPanel.Location = new System.Drawing.Point(3, 509);
            this._consoleTableLayoutPanel.Name = "_consoleTableLayoutPanel";
            this._consoleTableLayoutPanel.RowCount = 2;
            this._consoleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._consoleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this._consoleTableLayoutPanel.Size = new System.Drawing.Size(868, 305);
            this._consoleTableLayoutPanel.TabIndex = 2;
            // 
            // _consoleControlLayoutPanel
            // 
            this._consoleControlLayoutPanel.Controls.Add(this._clearConsoleButton);
            this._consoleControlLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._consoleControlLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._consoleControlLayoutPanel.Location = new System.Drawing.Point(3, 176);
            this._consoleControlLayoutPanel.Name = "_consoleControlLayoutPanel";
            this._consoleControlLayoutPanel.Size = new System.Drawing.Size(862, 126);
            this._consoleControlLayoutPanel.TabIndex = 0;
            // 
            // _clearConsoleButton
            // 
            this._clearConsoleButton.Location = new System.Drawing.Point(784, 3);
            this._clearConsoleButton.Name = "_clearConsoleButton";
            this._clearConsoleButton.Size = new System.Drawing.Size(75, 23);
            this._clearConsoleButton.TabIndex = 0;
            this._clearConsoleButton.Text = "Clear";
            this._clearConsoleButton.UseVisualStyleBackColor = true;
            this._clearConsoleButton.Click += new System.EventHandler(this._clearConsoleButton_Click);
            // 
            // _consoleTextBox
            // 
            this._consoleTextBox.BackColor = System.Drawing.Color.Black;
            this._consoleTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._consoleTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
            this._consoleTextBox.ForeColor = System.Drawing.Color.LimeGreen;
            this._consoleTextBox.Location = new System.Drawing.Point(3, 3);
            this._consoleTextBox.MaxLength = 10485760;
            this._consoleTextBox.Multiline = true;
            this._consoleTextBox.Name = "_consoleTextBox";
            this._consoleTextBox.ReadOnly = true;
            this._consoleTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._consoleTextBox.Size = new System.Drawing.Size(862, 167);
            this._consoleTextBox.TabIndex = 1;
            // 
            // _mcaSensorComboBox
            // 
            this._mcaSensorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mcaSensorComboBox.FormattingEnabled = true;
            this._mcaSensorComboBox.Location = new System.Drawing.Point(16, 19);
            this._mcaSensorComboBox.Name = "_mcaSensorComboBox";
            this._mcaSensorComboBox.Size = new System.Drawing.Size(256, 21);
            this._mcaSensorComboBox.TabIndex = 0;
            this._mcaSensorComboBox.SelectedIndexChanged += new System.EventHandler(this._mcaSensorComboBox_SelectedIndexChanged);
            // 
            // _gaugeModulesComboBox
            // 
            this._gaugeModulesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._gaugeModulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._gaugeModulesComboBox.FormattingEnabled = true;
            this._gaugeModulesComboBox.Location = new System.Drawing.Point(678, 12);
            this._gaugeModulesComboBox.Name = "_gaugeModulesComboBox";
            this._gaugeModulesComboBox.Size = new System.Drawing.Size(188, 21);
            this._gaugeModulesComboBox.TabIndex = 4;
            // 
            // _pcatUnitOfMeasurement
            // 
            this._pcatUnitOfMeasurement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._pcatUnitOfMeasurement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._pcatUnitOfMeasurement.FormattingEnabled = true;
            this._pcatUnitOfMeasurement.Location = new System.Drawing.Point(678, 51);
            this._pcatUnitOfMeasurement.Name = "_pcatUnitOfMeasurement";
            this._pcatUnitOfMeasurement.Size = new System.Drawing.Size(188, 21);
            this._pcatUnitOfMeasurement.TabIndex = 5;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(874, 762);
            this.Controls.Add(this._mainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this._pcatMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._pcatMenu;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(891, 1024);
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "PCAT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this._pcatMenu.ResumeLayout(false);
            this._pcatMenu.PerformLayout();
            this.listboxContextMenu.ResumeLayout(false);
            this._advancedTab.ResumeLayout(false);
            this._advancedTab.PerformLayout();
            this._unitTab.ResumeLayout(false);
            this._sensorConfigGroupBox.ResumeLayout(false);
            this.OtherCommandsGroupBox.ResumeLayout(false);
            this.TestCommandsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._unitOrientationCalImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitTestOrientationImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitSelfTestImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitTestReadImage)).EndInit();
            this._panelTab.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this._panelUnitInitialisationGroupBox.ResumeLayout(false);
            this._panelSetSerialNumberGroupBox.ResumeLayout(false);
            this._panelSetSerialNumberGroupBox.PerformLayout();
            this._panelFullTestGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._panelFullTestResultImage)).EndInit();
            this._panelPowerTestGroupBox.ResumeLayout(false);
            this._tabControl.ResumeLayout(false);
            this._ospreyTab.ResumeLayout(false);
            this._ospreyTab.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this._mcaTab.ResumeLayout(false);
            this._mcaTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mcaConnectedImage)).EndInit();
            this._mcaProductionCommandsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._mcaCalAndTestImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaTestReadImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaOrientationCalImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mcaSelfTestImage)).EndInit();
            this._mcaCommandsGroupBox.ResumeLayout(false);
            this.groupBox29.ResumeLayout(false);
            this.groupBox29.PerformLayout();
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            this.groupBox28.ResumeLayout(false);
            this._finalTestTab.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this._finaUnitInitialisationGroupBox.ResumeLayout(false);
            this._finalConfigurationGroupBox.ResumeLayout(false);
            this._finalConfigurationGroupBox.PerformLayout();
            this._finalSensorTestsGroupBox.ResumeLayout(false);
            this._finalSensorTestsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._finalTestReadImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._finalCalAndTestImage)).EndInit();
            this._finalUnitTestsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._finalOrientationCalImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._finalFullSelfTestImage)).EndInit();
            this._returnsTab.ResumeLayout(false);
            this._returnsOtherCommandsGroupBox.ResumeLayout(false);
            this._returnsConfigurationSection.ResumeLayout(false);
            this._returnsConfigurationSection.PerformLayout();
            this._returns2ndTestsSections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._returnsTestReadImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsOrientationCalImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsFullSelfTestWithMCAImage)).EndInit();
            this._returnsCalibrationTests.ResumeLayout(false);
            this._returnsCalibrationTests.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._returnsTestReadImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._returnsCalAndTestImage)).EndInit();
            this._returnsInitalTestsSection.ResumeLayout(false);
            this._sensorCalTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureCalInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupReadings.ResumeLayout(false);
            this.groupReadings.PerformLayout();
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOspreyMinmum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOspreyMaximum)).EndInit();
            this.groupBoxSensorHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.groupBox27.ResumeLayout(false);
            this._connectionsTableLayoutPanel.ResumeLayout(false);
            this._connectionsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gaugeConnectionImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ospreyConnectionImage)).EndInit();
            this._mainTableLayoutPanel.ResumeLayout(false);
            this._consoleTableLayoutPanel.ResumeLayout(false);
            this._consoleTableLayoutPanel.PerformLayout();
            this._consoleControlLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._returnsFullSelfTestWithoutMCAImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();


        }

        #endregion


    }
}
