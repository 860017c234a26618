/*
 * Builds the whole simulation window in code: a title bar, a machine type panel, the per-arm cycle
 * time inputs, the door and arm move times, the run time choice, the command buttons and a
 * completed-cycles summary with a bar chart. Every named control goes through Register, which adds
 * it to the window's own NameScope, so that scope has to be set before the first Register call.
 * Captions use resource references looked up by string key, so they change when the active
 * resource dictionary changes, for example after a language switch. FillRow and FillColumn lay
 * children out in grids, and a root DockPanel puts the title at the top, the machine panel on the
 * left, the summary on the right and the settings in the remaining space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RotoCycle.Helper;
using RotoCycle.Model;
using RotoCycle.BL;
using MahApps.Metro.Controls;
using RotoCycle.UI.Controls;

namespace RotoCycle.UI
{
    public partial class Simulation : MetroWindow
    {
        internal Grid TitleGrid;
        internal TextBlock txtTitle;
        internal TextBlock txtFileName;
        internal TextBlock txtLang;
        internal ComboBox cmbLang;
        internal ComboBoxItem LangEnglish;
        internal ComboBoxItem LangItalian;
        internal ComboBoxItem LangGerman;
        internal ComboBoxItem LangFrench;
        internal ComboBoxItem LangSpanish;
        internal Button btnHelp;
        internal Button btnClose;

        internal ComboBox cmbType;
        internal Label txtNoOven;
        internal Label txtNoWaitStation;
        internal Label txtNoCoolers;
        internal Label txtNoLoadUnload;
        internal Label txtNoPreOven;
        internal Label txtNoArms;
        internal Label txtTotalStation;
        internal Image imgMachineLayout;

        internal Grid grdArmCycleSettings;
        internal Grid Arm;
        internal TextBlock txtCycle1;
        internal TextBlock txtCycle2;
        internal TextBlock txtCycle3;
        internal TextBlock txtCycle4;
        internal TextBlock txtCycle5;
        internal TextBlock txtCycle6;
        internal TextBlock txtCycle7;

        internal Grid Arm1;
        internal TextBox txtArm1;
        internal TextBox txtOvenArm1;
        internal TextBox txtWaitArm1;
        internal TextBox txtCooler1Arm1;
        internal TextBox txtCooler2Arm1;
        internal TextBox txtDemoldingArm1;
        internal TextBox txtPreOvenDelayArm1;

        internal Grid Arm2;
        internal TextBox txtArm2;
        internal TextBox txtOvenArm2;
        internal TextBox txtWaitArm2;
        internal TextBox txtCooler1Arm2;
        internal TextBox txtCooler2Arm2;
        internal TextBox txtDemoldingArm2;
        internal TextBox txtPreOvenDelayArm2;

        internal Grid Arm3;
        internal TextBox txtArm3;
        internal TextBox txtOvenArm3;
        internal TextBox txtWaitArm3;
        internal TextBox txtCooler1Arm3;
        internal TextBox txtCooler2Arm3;
        internal TextBox txtDemoldingArm3;
        internal TextBox txtPreOvenDelayArm3;

        internal Grid Arm4;
        internal TextBox txtArm4;
        internal TextBox txtOvenArm4;
        internal TextBox txtWaitArm4;
        internal TextBox txtCooler1Arm4;
        internal TextBox txtCooler2Arm4;
        internal TextBox txtDemoldingArm4;
        internal TextBox txtPreOvenDelayArm4;

        internal TextBlock lblOvenDoorOpenClose;
        internal TextBox txtOvenDoorOpenClose;
        internal TextBlock lblCoolerDoorOpenClose;
        internal TextBox txtCoolerDoorOpenClose;
        internal TextBlock lblArmMoveTime;
        internal TextBox txtArmMoveTime;

        internal RadioButton rbtn8Hr;
        internal RadioButton rbtn12Hr;
        internal RadioButton rbtn24Hr;
        internal RadioButton rbtn5Day;

        internal Button btnRunSimulation;
        internal TextBlock txtRunSimulation;
        internal Button btnShowDetails;
        internal TextBlock txtShowDetails;
        internal Button btnNew;
        internal TextBlock txtNew;
        internal Button btnOpenSimulation;
        internal TextBlock txtOpenSimulation;
        internal Button btnSaveSimulation;
        internal TextBlock txtSaveSimulation;

        internal Grid grdCompletedCyclesSummary;
        internal Grid HoursNames;
        internal TextBlock txt;
        internal TextBlock txt8Hrs;
        internal TextBlock txt12hrs;
        internal TextBlock txt24hrs;
        internal TextBlock txt5Days;

        internal Grid grdHoursArm1;
        internal TextBlock txtHoursArm1;
        internal TextBox txt8HoursArm1;
        internal TextBox txt12HoursArm1;
        internal TextBox txt24HoursArm1;
        internal TextBox txt5DaysArm1;

        internal Grid grdHoursArm2;
        internal TextBlock txtHoursArm2;
        internal TextBox txt8HoursArm2;
        internal TextBox txt12HoursArm2;
        internal TextBox txt24HoursArm2;
        internal TextBox txt5DaysArm2;

        internal Grid grdHoursArm3;
        internal TextBlock txtHoursArm3;
        internal TextBox txt8HoursArm3;
        internal TextBox txt12HoursArm3;
        internal TextBox txt24HoursArm3;
        internal TextBox txt5DaysArm3;

        internal Grid grdHoursArm4;
        internal TextBlock txtHoursArm4;
        internal TextBox txt8HoursArm4;
        internal TextBox txt12HoursArm4;
        internal TextBox txt24HoursArm4;
        internal TextBox txt5DaysArm4;

        internal Grid grdTotalNumOfPart;
        internal TextBlock txtTotalNumOfPart;
        internal TextBox txt8HrTotalNumOfPart;
        internal TextBox txt12HrTotalNumOfPart;
        internal TextBox txt24HrTotalNumOfPart;
        internal TextBox txt5DayTotalNumOfPart;

        internal TextBox txtPercentStation;
        internal RotoCycle.UI.Controls.Chart.BarChart SimulationChart;

        /// <summary>
        /// Call this once. A second call would register the same names again and add the handlers a
        /// second time.
        /// </summary>
        public void InitializeComponent()
        {
            NameScope.SetNameScope(this, new NameScope());

            Loaded += Simulation_Loaded;
            Activated += Simulation_Activated;

            // Title bar
            var titleBorder = new Border();
            titleBorder.MouseDown += TitleGrid_MouseDown;

            TitleGrid = Register(new Grid(), nameof(TitleGrid));
            txtTitle = Register(new TextBlock(), nameof(txtTitle));
            txtTitle.SetResourceReference(TextBlock.TextProperty, "MachineSimulator");
            txtFileName = Register(new TextBlock(), nameof(txtFileName));
            txtLang = Register(new TextBlock(), nameof(txtLang));
            txtLang.SetResourceReference(TextBlock.TextProperty, "Language");

            cmbLang = Register(new ComboBox(), nameof(cmbLang));
            cmbLang.SelectionChanged += CmbLang_SelectionChanged;
            LangEnglish = Register(new ComboBoxItem(), nameof(LangEnglish));
            LangEnglish.SetResourceReference(ContentControl.ContentProperty, "LangEnglish");
            LangItalian = Register(new ComboBoxItem(), nameof(LangItalian));
            LangItalian.SetResourceReference(ContentControl.ContentProperty, "LangItalian");
            LangGerman = Register(new ComboBoxItem(), nameof(LangGerman));
            LangGerman.SetResourceReference(ContentControl.ContentProperty, "LangGerman");
            LangFrench = Register(new ComboBoxItem(), nameof(LangFrench));
            LangFrench.SetResourceReference(ContentControl.ContentProperty, "LangFrench");
            LangSpanish = Register(new ComboBoxItem(), nameof(LangSpanish));
            LangSpanish.SetResourceReference(ContentControl.ContentProperty, "LangSpanish");
            cmbLang.Items.Add(LangEnglish);
            cmbLang.Items.Add(LangItalian);
            cmbLang.Items.Add(LangGerman);
            cmbLang.Items.Add(LangFrench);
            cmbLang.Items.Add(LangSpanish);

            btnHelp = Register(new Button(), nameof(btnHelp));
            btnHelp.SetResourceReference(ContentControl.ContentProperty, "Help");
            btnHelp.Click += btnHelp_Click;
            btnClose = Register(new Button(), nameof(btnClose));
            btnClose.SetResourceReference(ContentControl.ContentProperty, "Close");
            btnClose.Click += btnClose_Click;

            FillRow(TitleGrid, txtTitle, txtFileName, txtLang, cmbLang, btnHelp, btnClose);
            titleBorder.Child = TitleGrid;

            // Machine type and layout
            cmbType = Register(new ComboBox(), nameof(cmbType));
            cmbType.SelectionChanged += cmbType_SelectionChanged;
            txtNoOven = Register(new Label(), nameof(txtNoOven));
            txtNoWaitStation = Register(new Label(), nameof(txtNoWaitStation));
            txtNoCoolers = Register(new Label(), nameof(txtNoCoolers));
            txtNoLoadUnload = Register(new Label(), nameof(txtNoLoadUnload));
            txtNoPreOven = Register(new Label(), nameof(txtNoPreOven));
            txtNoArms = Register(new Label(), nameof(txtNoArms));
            txtTotalStation = Register(new Label(), nameof(txtTotalStation));
            imgMachineLayout = Register(new Image(), nameof(imgMachineLayout));

            var machinePanel = new StackPanel();
            machinePanel.Children.Add(cmbType);
            machinePanel.Children.Add(txtNoOven);
            machinePanel.Children.Add(txtNoWaitStation);
            machinePanel.Children.Add(txtNoCoolers);
            machinePanel.Children.Add(txtNoLoadUnload);
            machinePanel.Children.Add(txtNoPreOven);
            machinePanel.Children.Add(txtNoArms);
            machinePanel.Children.Add(txtTotalStation);
            machinePanel.Children.Add(imgMachineLayout);

            // Arm cycle settings
            var settingsPanel = new StackPanel();
            settingsPanel.PreviewKeyDown += StackPanel_PreviewKeyDown;

            grdArmCycleSettings = Register(new Grid(), nameof(grdArmCycleSettings));

            Arm = Register(new Grid(), nameof(Arm));
            txtCycle1 = Register(new TextBlock(), nameof(txtCycle1));
            txtCycle2 = Register(new TextBlock(), nameof(txtCycle2));
            txtCycle3 = Register(new TextBlock(), nameof(txtCycle3));
            txtCycle4 = Register(new TextBlock(), nameof(txtCycle4));
            txtCycle5 = Register(new TextBlock(), nameof(txtCycle5));
            txtCycle6 = Register(new TextBlock(), nameof(txtCycle6));
            txtCycle7 = Register(new TextBlock(), nameof(txtCycle7));
            FillRow(Arm, txtCycle1, txtCycle2, txtCycle3, txtCycle4, txtCycle5, txtCycle6, txtCycle7);

            Arm1 = Register(new Grid(), nameof(Arm1));
            txtArm1 = Register(CreateInput(false), nameof(txtArm1));
            txtOvenArm1 = Register(CreateInput(true), nameof(txtOvenArm1));
            txtWaitArm1 = Register(CreateInput(true), nameof(txtWaitArm1));
            txtCooler1Arm1 = Register(CreateInput(true), nameof(txtCooler1Arm1));
            txtCooler2Arm1 = Register(CreateInput(true), nameof(txtCooler2Arm1));
            txtDemoldingArm1 = Register(CreateInput(true), nameof(txtDemoldingArm1));
            txtPreOvenDelayArm1 = Register(CreateInput(true), nameof(txtPreOvenDelayArm1));
            FillRow(Arm1, txtArm1, txtOvenArm1, txtWaitArm1, txtCooler1Arm1, txtCooler2Arm1, txtDemoldingArm1, txtPreOvenDelayArm1);

            Arm2 = Register(new Grid(), nameof(Arm2));
            txtArm2 = Register(CreateInput(false), nameof(txtArm2));
            txtOvenArm2 = Register(CreateInput(true), nameof(txtOvenArm2));
            txtWaitArm2 = Register(CreateInput(true), nameof(txtWaitArm2));
            txtCooler1Arm2 = Register(CreateInput(true), nameof(txtCooler1Arm2));
            txtCooler2Arm2 = Register(CreateInput(true), nameof(txtCooler2Arm2));
            txtDemoldingArm2 = Register(CreateInput(true), nameof(txtDemoldingArm2));
            txtPreOvenDelayArm2 = Register(CreateInput(true), nameof(txtPreOvenDelayArm2));
            FillRow(Arm2, txtArm2, txtOvenArm2, txtWaitArm2, txtCooler1Arm2, txtCooler2Arm2, txtDemoldingArm2, txtPreOvenDelayArm2);

            Arm3 = Register(new Grid(), nameof(Arm3));
            txtArm3 = Register(CreateInput(false), nameof(txtArm3));
            txtOvenArm3 = Register(CreateInput(true), nameof(txtOvenArm3));
            txtWaitArm3 = Register(CreateInput(true), nameof(txtWaitArm3));
            txtCooler1Arm3 = Register(CreateInput(true), nameof(txtCooler1Arm3));
            txtCooler2Arm3 = Register(CreateInput(true), nameof(txtCooler2Arm3));
            txtDemoldingArm3 = Register(CreateInput(true), nameof(txtDemoldingArm3));
            txtPreOvenDelayArm3 = Register(CreateInput(true), nameof(txtPreOvenDelayArm3));
            FillRow(Arm3, txtArm3, txtOvenArm3, txtWaitArm3, txtCooler1Arm3, txtCooler2Arm3, txtDemoldingArm3, txtPreOvenDelayArm3);

            Arm4 = Register(new Grid(), nameof(Arm4));
            txtArm4 = Register(CreateInput(false), nameof(txtArm4));
            txtOvenArm4 = Register(CreateInput(true), nameof(txtOvenArm4));
            txtWaitArm4 = Register(CreateInput(true), nameof(txtWaitArm4));
            txtCooler1Arm4 = Register(CreateInput(true), nameof(txtCooler1Arm4));
            txtCooler2Arm4 = Register(CreateInput(true), nameof(txtCooler2Arm4));
            txtDemoldingArm4 = Register(CreateInput(true), nameof(txtDemoldingArm4));
            txtPreOvenDelayArm4 = Register(CreateInput(true), nameof(txtPreOvenDelayArm4));
            FillRow(Arm4, txtArm4, txtOvenArm4, txtWaitArm4, txtCooler1Arm4, txtCooler2Arm4, txtDemoldingArm4, txtPreOvenDelayArm4);

            FillColumn(grdArmCycleSettings, Arm, Arm1, Arm2, Arm3, Arm4);
            settingsPanel.Children.Add(grdArmCycleSettings);

            // Door and arm move times
            lblOvenDoorOpenClose = Register(new TextBlock(), nameof(lblOvenDoorOpenClose));
            lblOvenDoorOpenClose.SetResourceReference(TextBlock.TextProperty, "OvenDoorOpenClose");
            txtOvenDoorOpenClose = Register(CreateInput(true), nameof(txtOvenDoorOpenClose));
            lblCoolerDoorOpenClose = Register(new TextBlock(), nameof(lblCoolerDoorOpenClose));
            lblCoolerDoorOpenClose.SetResourceReference(TextBlock.TextProperty, "CoolerDoorOpenClose");
            txtCoolerDoorOpenClose = Register(CreateInput(true), nameof(txtCoolerDoorOpenClose));
            lblArmMoveTime = Register(new TextBlock(), nameof(lblArmMoveTime));
            lblArmMoveTime.SetResourceReference(TextBlock.TextProperty, "ArmMoveTime");
            txtArmMoveTime = Register(CreateInput(true), nameof(txtArmMoveTime));
            settingsPanel.Children.Add(FillRow(new Grid(), lblOvenDoorOpenClose, txtOvenDoorOpenClose));
            settingsPanel.Children.Add(FillRow(new Grid(), lblCoolerDoorOpenClose, txtCoolerDoorOpenClose));
            settingsPanel.Children.Add(FillRow(new Grid(), lblArmMoveTime, txtArmMoveTime));

            // Run time
            rbtn8Hr = Register(new RadioButton(), nameof(rbtn8Hr));
            rbtn8Hr.SetResourceReference(ContentControl.ContentProperty, "8Hours");
            rbtn8Hr.Checked += RunTimeHr_Checked;
            rbtn12Hr = Register(new RadioButton(), nameof(rbtn12Hr));
            rbtn12Hr.SetResourceReference(ContentControl.ContentProperty, "12Hours");
            rbtn12Hr.Checked += RunTimeHr_Checked;
            rbtn24Hr = Register(new RadioButton(), nameof(rbtn24Hr));
            rbtn24Hr.SetResourceReference(ContentControl.ContentProperty, "24Hours");
            rbtn24Hr.Checked += RunTimeHr_Checked;
            rbtn5Day = Register(new RadioButton(), nameof(rbtn5Day));
            rbtn5Day.SetResourceReference(ContentControl.ContentProperty, "5Days");
            rbtn5Day.Checked += RunTimeHr_Checked;
            settingsPanel.Children.Add(FillRow(new Grid(), rbtn8Hr, rbtn12Hr, rbtn24Hr, rbtn5Day));

            // Commands
            txtRunSimulation = Register(new TextBlock(), nameof(txtRunSimulation));
            txtRunSimulation.SetResourceReference(TextBlock.TextProperty, "RunSimulation");
            btnRunSimulation = Register(new Button { Content = txtRunSimulation }, nameof(btnRunSimulation));
            btnRunSimulation.Click += btnRunSimulation_Click;
            txtShowDetails = Register(new TextBlock(), nameof(txtShowDetails));
            txtShowDetails.SetResourceReference(TextBlock.TextProperty, "ShowDetails");
            btnShowDetails = Register(new Button { Content = txtShowDetails }, nameof(btnShowDetails));
            btnShowDetails.Click += btnShowDetails_Click;
            txtNew = Register(new TextBlock(), nameof(txtNew));
            txtNew.SetResourceReference(TextBlock.TextProperty, "New");
            btnNew = Register(new Button { Content = txtNew }, nameof(btnNew));
            btnNew.Click += btnNew_Click;
            txtOpenSimulation = Register(new TextBlock(), nameof(txtOpenSimulation));
            txtOpenSimulation.SetResourceReference(TextBlock.TextProperty, "OpenSimulation");
            btnOpenSimulation = Register(new Button { Content = txtOpenSimulation }, nameof(btnOpenSimulation));
            btnOpenSimulation.Click += btnOpenSimulation_Click;
            txtSaveSimulation = Register(new TextBlock(), nameof(txtSaveSimulation));
            txtSaveSimulation.SetResourceReference(TextBlock.TextProperty, "SaveSimulation");
            btnSaveSimulation = Register(new Button { Content = txtSaveSimulation }, nameof(btnSaveSimulation));
            btnSaveSimulation.Click += btnSaveSimulation_Click;
            settingsPanel.Children.Add(FillRow(new Grid(), btnRunSimulation, btnShowDetails, btnNew, btnOpenSimulation, btnSaveSimulation));

            // Completed cycles summary
            grdCompletedCyclesSummary = Register(new Grid(), nameof(grdCompletedCyclesSummary));

            HoursNames = Register(new Grid(), nameof(HoursNames));
            txt = Register(new TextBlock(), nameof(txt));
            txt.SetResourceReference(TextBlock.TextProperty, "CompletedCycles");
            txt8Hrs = Register(new TextBlock(), nameof(txt8Hrs));
            txt8Hrs.SetResourceReference(TextBlock.TextProperty, "8Hours");
            txt12hrs = Register(new TextBlock(), nameof(txt12hrs));
            txt12hrs.SetResourceReference(TextBlock.TextProperty, "12Hours");
            txt24hrs = Register(new TextBlock(), nameof(txt24hrs));
            txt24hrs.SetResourceReference(TextBlock.TextProperty, "24Hours");
            txt5Days = Register(new TextBlock(), nameof(txt5Days));
            txt5Days.SetResourceReference(TextBlock.TextProperty, "5Days");
            FillRow(HoursNames, txt, txt8Hrs, txt12hrs, txt24hrs, txt5Days);

            grdHoursArm1 = Register(new Grid(), nameof(grdHoursArm1));
            txtHoursArm1 = Register(new TextBlock(), nameof(txtHoursArm1));
            txtHoursArm1.SetResourceReference(TextBlock.TextProperty, "Arm1");
            txt8HoursArm1 = Register(CreateInput(true), nameof(txt8HoursArm1));
            txt12HoursArm1 = Register(CreateInput(true), nameof(txt12HoursArm1));
            txt24HoursArm1 = Register(CreateInput(true), nameof(txt24HoursArm1));
            txt5DaysArm1 = Register(CreateInput(true), nameof(txt5DaysArm1));
            FillRow(grdHoursArm1, txtHoursArm1, txt8HoursArm1, txt12HoursArm1, txt24HoursArm1, txt5DaysArm1);

            grdHoursArm2 = Register(new Grid(), nameof(grdHoursArm2));
            txtHoursArm2 = Register(new TextBlock(), nameof(txtHoursArm2));
            txtHoursArm2.SetResourceReference(TextBlock.TextProperty, "Arm2");
            txt8HoursArm2 = Register(CreateInput(true), nameof(txt8HoursArm2));
            txt12HoursArm2 = Register(CreateInput(true), nameof(txt12HoursArm2));
            txt24HoursArm2 = Register(CreateInput(true), nameof(txt24HoursArm2));
            txt5DaysArm2 = Register(CreateInput(true), nameof(txt5DaysArm2));
            FillRow(grdHoursArm2, txtHoursArm2, txt8HoursArm2, txt12HoursArm2, txt24HoursArm2, txt5DaysArm2);

            grdHoursArm3 = Register(new Grid(), nameof(grdHoursArm3));
            txtHoursArm3 = Register(new TextBlock(), nameof(txtHoursArm3));
            txtHoursArm3.SetResourceReference(TextBlock.TextProperty, "Arm3");
            txt8HoursArm3 = Register(CreateInput(true), nameof(txt8HoursArm3));
            txt12HoursArm3 = Register(CreateInput(true), nameof(txt12HoursArm3));
            txt24HoursArm3 = Register(CreateInput(true), nameof(txt24HoursArm3));
            txt5DaysArm3 = Register(CreateInput(true), nameof(txt5DaysArm3));
            FillRow(grdHoursArm3, txtHoursArm3, txt8HoursArm3, txt12HoursArm3, txt24HoursArm3, txt5DaysArm3);

            grdHoursArm4 = Register(new Grid(), nameof(grdHoursArm4));
            txtHoursArm4 = Register(new TextBlock(), nameof(txtHoursArm4));
            txtHoursArm4.SetResourceReference(TextBlock.TextProperty, "Arm4");
            txt8HoursArm4 = Register(CreateInput(true), nameof(txt8HoursArm4));
            txt12HoursArm4 = Register(CreateInput(true), nameof(txt12HoursArm4));
            txt24HoursArm4 = Register(CreateInput(true), nameof(txt24HoursArm4));
            txt5DaysArm4 = Register(CreateInput(true), nameof(txt5DaysArm4));
            FillRow(grdHoursArm4, txtHoursArm4, txt8HoursArm4, txt12HoursArm4, txt24HoursArm4, txt5DaysArm4);

            grdTotalNumOfPart = Register(new Grid(), nameof(grdTotalNumOfPart));
            txtTotalNumOfPart = Register(new TextBlock(), nameof(txtTotalNumOfPart));
            txtTotalNumOfPart.SetResourceReference(TextBlock.TextProperty, "TotalNumberOfParts");
            txt8HrTotalNumOfPart = Register(CreateInput(true), nameof(txt8HrTotalNumOfPart));
            txt12HrTotalNumOfPart = Register(CreateInput(true), nameof(txt12HrTotalNumOfPart));
            txt24HrTotalNumOfPart = Register(CreateInput(true), nameof(txt24HrTotalNumOfPart));
            txt5DayTotalNumOfPart = Register(CreateInput(true), nameof(txt5DayTotalNumOfPart));
            FillRow(grdTotalNumOfPart, txtTotalNumOfPart, txt8HrTotalNumOfPart, txt12HrTotalNumOfPart, txt24HrTotalNumOfPart, txt5DayTotalNumOfPart);

            txtPercentStation = Register(new TextBox(), nameof(txtPercentStation));
            SimulationChart = Register(new RotoCycle.UI.Controls.Chart.BarChart(), nameof(SimulationChart));

            FillColumn(grdCompletedCyclesSummary, HoursNames, grdHoursArm1, grdHoursArm2, grdHoursArm3, grdHoursArm4, grdTotalNumOfPart, txtPercentStation, SimulationChart);

            // Window content
            var root = new DockPanel();
            DockPanel.SetDock(titleBorder, Dock.Top);
            root.Children.Add(titleBorder);
            DockPanel.SetDock(machinePanel, Dock.Left);
            root.Children.Add(machinePanel);
            DockPanel.SetDock(grdCompletedCyclesSummary, Dock.Right);
            root.Children.Add(grdCompletedCyclesSummary);
            root.Children.Add(settingsPanel);

            Content = root;
        }

        /// <summary>
        /// Sets the element's Name and also registers it in the window's NameScope, so FindName can
        /// find it by the same string. WPF's RegisterName throws if the name is already registered
        /// in the scope, so every name must be unique.
        /// </summary>
        private T Register<T>(T element, string name) where T : FrameworkElement
        {
            element.Name = name;
            RegisterName(name, element);
            return element;
        }

        /// <summary>
        /// Creates a text box with the shared focus and text-changed handlers. Only numeric boxes
        /// get the PreviewTextInput handler, which can inspect typed text before it is inserted.
        /// The arm label inputs pass false and therefore accept any text.
        /// </summary>
        private TextBox CreateInput(bool numericOnly)
        {
            var textBox = new TextBox();
            textBox.GotFocus += txt_GotFocus;
            if (numericOnly)
                textBox.PreviewTextInput += txt_PreviewTextInput;
            textBox.TextChanged += txt_TextChanged;
            return textBox;
        }

        /// <summary>
        /// Appends one new column per child, after any columns the grid already has. Calling
        /// FillRow(g, a, b) on an empty grid puts a in column 0 and b in column 1. A new
        /// ColumnDefinition defaults to star width, so all columns share the width equally.
        /// </summary>
        private static Grid FillRow(Grid grid, params UIElement[] children)
        {
            foreach (var child in children)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                // The column that was just added is last, so its index is Count - 1.
                Grid.SetColumn(child, grid.ColumnDefinitions.Count - 1);
                grid.Children.Add(child);
            }
            return grid;
        }

        /// <summary>
        /// Stacks children vertically, one new row per child, after any existing rows. The arm
        /// settings grid ends up with the header in row 0 and Arm1 to Arm4 in rows 1 to 4.
        /// </summary>
        private static Grid FillColumn(Grid grid, params UIElement[] children)
        {
            foreach (var child in children)
            {
                // Auto height sizes each row to its content, so the nested grids and the chart
                // keep their natural heights instead of sharing the space equally.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                Grid.SetRow(child, grid.RowDefinitions.Count - 1);
                grid.Children.Add(child);
            }
            return grid;
        }
    }
}
