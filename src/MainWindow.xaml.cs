/*
 * Builds a WPF window around two VTK render controls. The main control shows a brain surface read
 * from brain.mof in the application folder, with axes, a color bar and electrode spheres that the
 * user places by clicking the surface or loads from XML. The second control previews a single
 * electrode with the chosen radius and color. Tab-separated numbers loaded into g_value drive the
 * views: a row can be spread over the brain's vertices by Gaussian or inverse-distance
 * interpolation, can resize and recolor the electrodes, or, as a square matrix, can be drawn as a
 * thresholded grid and as tubes between electrode pairs. The lists g_electrodes,
 * g_electrodes_source and g_elecLableCaptions stay index-aligned, and data columns are matched to
 * electrodes by that index. Window_Loaded must run LoadLookupTable before LoadModels, because the
 * brain mapper and the color bar take g_lut when they are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
using System.IO;
using System.Runtime.InteropServices;

using Kitware.VTK;

using System.Windows.Forms;


namespace BrainDescript
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Vertex coordinates copied from the brain mesh. GaussPlot, LinearPlot and the clear
        /// handler size their scalar arrays by this list and assign them to the brain's point data,
        /// so entry i must be the brain's point i.
        /// </summary>
        List<point3> points = new List<point3>();
            
        /// <summary>
        /// Points read from vert.txt by LoadBrainModelFromFile. Rows of tri.txt refer to them by
        /// index.
        /// </summary>
        vtkPoints g_BrainPoint;
        vtkDoubleArray g_scalars;//points'color
        /// <summary>
        /// Triangles read from tri.txt, with each index shifted from 1-based to 0-based.
        /// </summary>
        vtkCellArray g_BrainTri;

        /// <summary>
        /// Stays null until LoadBrain runs. Several handlers test it to ignore events raised before
        /// the scene exists.
        /// </summary>
        vtkActor g_BrainActor;
        /// <summary>
        /// Poly data that the reader yields for brain.mof. Plots replace its point scalars to
        /// recolor the surface.
        /// </summary>
        vtkPolyData brain;
        /// <summary>
        /// The scalar range set on this mapper decides which values reach the first and the last
        /// lookup-table entries; each plot method resets it.
        /// </summary>
        vtkPolyDataMapper g_brainmapper;

        /// <summary>
        /// 64-entry table whose entries are set one by one. Callers index it 0..63, usually as
        /// (int)(ratio * 63).
        /// </summary>
        vtkLookupTable g_lut;//vtkLookupTable for colormap display
        /// <summary>
        /// Second 64-entry table, generated by Build from a hue range. Callers index it the same
        /// way as g_lut.
        /// </summary>
        vtkLookupTable g_lut_red_blue;//vtkLookupTable for colormap display

        /// <summary>
        /// Color bar drawn beside the brain. It shows whichever table the brain mapper uses and is
        /// re-added to the renderer after each plot.
        /// </summary>
        vtkScalarBarActor g_colorbar;

        /// <summary>
        /// Axes fitted to the brain's bounds and following the active camera. The axes button and
        /// the background radio buttons change them.
        /// </summary>
        vtkCubeAxesActor2D g_Axes;

        vtkCaptionActor2D g_elecLableCaption;

        /// <summary>
        /// One caption per electrode, at the same index as the electrode. After every insertion or
        /// deletion the captions are renumbered "1.", "2.", ... by position.
        /// </summary>
        List<vtkCaptionActor2D> g_elecLableCaptions = new List<vtkCaptionActor2D>();
        /// <summary>
        /// Rows of numbers parsed from a tab-separated file. Rows may differ in length, and tokens
        /// that do not parse as double are dropped, so a blank line becomes an empty row.
        /// </summary>
        List<List<double>> g_value = new List<List<double>>();
        /// <summary>
        /// Electrode actors in numbering order. Position k matches data column k, caption k and
        /// sphere source k.
        /// </summary>
        List<vtkActor> g_electrodes = new List<vtkActor>();
        /// <summary>
        /// Sphere source behind each electrode actor. The radius slider keeps a handle on it so it
        /// can change the radius of a sphere already on screen.
        /// </summary>
        List<vtkSphereSource> g_electrodes_source = new List<vtkSphereSource>();

        /// <summary>
        /// Non-null only while placement mode is on. The placement buttons and the four nudge
        /// sliders test it as the mode flag.
        /// </summary>
        vtkCellPicker picker;

        /// <summary>
        /// World position picked on the last left-button press on the brain. EndInteraction places
        /// an electrode only if its own pick lands on exactly this point.
        /// </summary>
        double _xAxis = 0, _yAxis = 0, _zAxis = 0;
        /// <summary>
        /// Screen pixel of the last left-button press, compared exactly against the pixel at the
        /// end of the interaction.
        /// </summary>
        double _xScreen = 0, _yScreen = 0;
        /// <summary>
        /// Set by a left-button press and cleared by any mouse move, so only a click without
        /// movement reaches the placement logic.
        /// </summary>
        bool _setupElec = false;

        /// <summary>
        /// Electrode centers captured at the start of GaussPlot and LinearPlot. CalcValue reads
        /// this list, so LinearPlot must refill it before calling CalcValue.
        /// </summary>
        List<point3> elecCenter = new List<point3>();

        public MainWindow()
        {         
            InitializeComponent();
        }

        //Loaded
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The file name comes from an application-wide property. If the key is absent, the
            // window opens with no data and the grid canvas stays empty.
            if (System.Windows.Application.Current.Properties["ArbitraryArgName"] != null)
            {
                string FileName = System.Windows.Application.Current.Properties["ArbitraryArgName"].ToString();

                if (File.Exists(FileName))
                {
                    // Old rows are dropped only once the file is known to exist. A missing file
                    // leaves g_value untouched.
                    g_value.Clear();

                    StreamReader fileR = File.OpenText(FileName);
                    string strLine = null;
                    while ((strLine = fileR.ReadLine()) != null)
                    {
                        string[] str;
                        List<double> valueList;
                        double val;

                        // Each line is split on tabs only; tokens that fail double.TryParse are
                        // skipped. For example "1.5\tx\t2" gives the row [1.5, 2].
                        str = strLine.Split('\t');
                        valueList = new List<double>();
                        foreach (string s in str)
                        {
                            if (double.TryParse(s, out val))
                            {
                                valueList.Add(val);
                            }
                        }

                        // Empty rows are kept too, so row numbers in the combo box match the
                        // file's line numbers.
                        g_value.Add(valueList);
                    }

                    fileR.Close();
                    if (g_value.Count == 0)
                    {
                        label_data_information.Content = "No data loaded.";
                    }
                    else
                    {
                        // Reports the row count times the length of the first row. For example,
                        // three lines of five numbers give "3*5 data loaded."
                        label_data_information.Content = g_value.Count + "*" + g_value[0].Count + " data loaded.";
                        cbLineOfData.Items.Clear();
                        for (int index = 0; index < g_value.Count; index++)
                        {
                            // Combo items are 1-based labels; SelectedIndex is the 0-based row
                            // used by the plot buttons.
                            cbLineOfData.Items.Add((index + 1).ToString());
                        }
                        if (cbLineOfData.Items.Count > 0)
                        {
                            cbLineOfData.SelectedIndex = 0;
                        }

                        // Draws the grid as soon as data arrives. It needs only the canvas, so it
                        // can run before the VTK scene is built.
                        CorrelationMatrixPlot();
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No data");
                }
            }

            // Must come before LoadModels: LoadBrain hands g_lut to the brain mapper and the color
            // bar, and until this call the field is null.
            LoadLookupTable();
            LoadModels();

            // Draws the preview sphere in the second render control with the current slider radius
            // and color.
            ElecModeShow();
            // Item "0" means no electrode is selected; items from "1" onward map to g_electrodes
            // at one less.
            cbElecNum.Items.Add("0");
            cbElecNum.SelectedIndex = 0;
                        
            // Passing true lets these handlers run even after the slider has marked
            // MouseLeftButtonUp as handled. The nudge logic runs once, when the drag is released.
            slider_elec_modify_x.AddHandler(System.Windows.Controls.Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(slider_elec_modify_x_MouseLeftButtonUp), true);
            slider_elec_modify_y.AddHandler(System.Windows.Controls.Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(slider_elec_modify_y_MouseLeftButtonUp), true);
            slider_elec_modify_z.AddHandler(System.Windows.Controls.Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(slider_elec_modify_z_MouseLeftButtonUp), true);
            slider_elec_modify_radius.AddHandler(System.Windows.Controls.Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(slider_elec_modify_radius_MouseLeftButtonUp), true);
            
        }

        //LoadLookupTable
        public void LoadLookupTable()
        {
            // Builds both color tables. Every later color lookup indexes them in 0..63.
            g_lut = vtkLookupTable.New();

            g_lut.SetAlphaRange(1, 1);
            g_lut.SetHueRange(0, 1);
            // This range applies only where the table is used without a scalar range of its own;
            // the brain mapper sets its own range when it plots.
            g_lut.SetTableRange(0, 1000);
            // Sets the table size before the explicit entries, so indices 0..63 exist when
            // SetTableValue fills them.
            g_lut.SetNumberOfColors(64);

            // Each entry gives index, red, green, blue and alpha, with every alpha at 1.
            g_lut.SetTableValue(0, 0, 0.0529, 1, 1);
            g_lut.SetTableValue(1, 0, 0.068, 0.9906, 1);
            g_lut.SetTableValue(2, 0, 0.0863, 0.9812, 1);
            g_lut.SetTableValue(3, 0, 0.1084, 0.9719, 1);
            g_lut.SetTableValue(4, 0, 0.1346, 0.9625, 1);
            g_lut.SetTableValue(5, 0, 0.1653, 0.9531, 1);
            g_lut.SetTableValue(6, 0, 0.2008, 0.9437, 1);
            g_lut.SetTableValue(7, 0, 0.2412, 0.9344, 1);
            g_lut.SetTableValue(8, 0, 0.2865, 0.925, 1);
            g_lut.SetTableValue(9, 0, 0.3366, 0.9156, 1);
            g_lut.SetTableValue(10, 0, 0.3911, 0.9062, 1);
            g_lut.SetTableValue(11, 0, 0.4493, 0.8969, 1);
            g_lut.SetTableValue(12, 0, 0.5106, 0.8875, 1);
            g_lut.SetTableValue(13, 0, 0.5738, 0.8781, 1);
            g_lut.SetTableValue(14, 0, 0.6376, 0.8687, 1);
            g_lut.SetTableValue(15, 0, 0.7008, 0.8594, 1);
            g_lut.SetTableValue(16, 0.0349, 0.7617, 0.85, 1);
            g_lut.SetTableValue(17, 0.0426, 0.8187, 0.8406, 1);
            g_lut.SetTableValue(18, 0.052, 0.8703, 0.8312, 1);
            g_lut.SetTableValue(19, 0.0635, 0.9149, 0.8219, 1);
            g_lut.SetTableValue(20, 0.0776, 0.9512, 0.8125, 1);
            g_lut.SetTableValue(21, 0.0947, 0.978, 0.8031, 1);
            g_lut.SetTableValue(22, 0.1157, 0.9945, 0.7937, 1);
            g_lut.SetTableValue(23, 0.1413, 1, 0.7844, 1);
            g_lut.SetTableValue(24, 0.1726, 0.9945, 0.775, 1);
            g_lut.SetTableValue(25, 0.2108, 0.978, 0.7656, 1);
            g_lut.SetTableValue(26, 0.2575, 0.9512, 0.7562, 1);
            g_lut.SetTableValue(27, 0.3145, 0.9149, 0.7469, 1);
            g_lut.SetTableValue(28, 0.3842, 0.8703, 0.7375, 1);
            g_lut.SetTableValue(29, 0.4692, 0.8187, 0.7281, 1);
            g_lut.SetTableValue(30, 0.5731, 0.7617, 0.7187, 1);
            g_lut.SetTableValue(31, 0.7, 0.7008, 0.7094, 1);
            g_lut.SetTableValue(32, 0.7094, 0.7008, 0.7, 1);
            g_lut.SetTableValue(33, 0.7187, 0.7617, 0.5731, 1);
            g_lut.SetTableValue(34, 0.7281, 0.8187, 0.4692, 1);
            g_lut.SetTableValue(35, 0.7375, 0.8703, 0.3842, 1);
            g_lut.SetTableValue(36, 0.7469, 0.9149, 0.3145, 1);
            g_lut.SetTableValue(37, 0.7562, 0.9512, 0.2575, 1);
            g_lut.SetTableValue(38, 0.7656, 0.978, 0.2108, 1);
            g_lut.SetTableValue(39, 0.775, 0.9945, 0.1726, 1);
            g_lut.SetTableValue(40, 0.7844, 1, 0.1413, 1);
            g_lut.SetTableValue(41, 0.7937, 0.9945, 0.1157, 1);
            g_lut.SetTableValue(42, 0.8031, 0.978, 0.0947, 1);
            g_lut.SetTableValue(43, 0.8125, 0.9512, 0.0776, 1);
            g_lut.SetTableValue(44, 0.8219, 0.9149, 0.0635, 1);
            g_lut.SetTableValue(45, 0.8312, 0.8703, 0.052, 1);
            g_lut.SetTableValue(46, 0.8406, 0.8187, 0.0426, 1);
            g_lut.SetTableValue(47, 0.85, 0.7617, 0.0349, 1);
            g_lut.SetTableValue(48, 0.8594, 0.7008, 0, 1);
            g_lut.SetTableValue(49, 0.8687, 0.6376, 0, 1);
            g_lut.SetTableValue(50, 0.8781, 0.5738, 0, 1);
            g_lut.SetTableValue(51, 0.8875, 0.5106, 0, 1);
            g_lut.SetTableValue(52, 0.8969, 0.4493, 0, 1);
            g_lut.SetTableValue(53, 0.9062, 0.3911, 0, 1);
            g_lut.SetTableValue(54, 0.9156, 0.3366, 0, 1);
            g_lut.SetTableValue(55, 0.925, 0.2865, 0, 1);
            g_lut.SetTableValue(56, 0.9344, 0.2412, 0, 1);
            g_lut.SetTableValue(57, 0.9437, 0.2008, 0, 1);
            g_lut.SetTableValue(58, 0.9531, 0.1653, 0, 1);
            g_lut.SetTableValue(59, 0.9625, 0.1346, 0, 1);
            g_lut.SetTableValue(60, 0.9719, 0.1084, 0, 1);
            g_lut.SetTableValue(61, 0.9812, 0.0863, 0, 1);
            g_lut.SetTableValue(62, 0.9906, 0.068, 0, 1);
            g_lut.SetTableValue(63, 1, 0.0529, 0, 1);

            // Build does not overwrite the entries set just above; it only prepares the table for
            // lookups.
            g_lut.Build();

            g_lut_red_blue = vtkLookupTable.New();
            // For this table Build fills the 64 entries itself, stepping hue from 0.667 down to 0
            // at full saturation and value.
            g_lut_red_blue.SetHueRange(0.667, 0.0);
            g_lut_red_blue.SetSaturationRange(1, 1);
            g_lut_red_blue.SetValueRange(1.0, 1.0);
            g_lut_red_blue.SetAlphaRange(1, 1);
            g_lut_red_blue.SetNumberOfColors(64);

            g_lut_red_blue.Build();
        }


        //LoadBrainModelFromFile
        public void LoadBrainModelFromFile()
        {
            // Reads a triangle mesh from two tab-separated files in the application folder into
            // g_BrainPoint and g_BrainTri, and also appends every vertex to points.
            g_BrainPoint = vtkPoints.New();

            String dataPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            if (dataPath[dataPath.Length - 1] != '\\')
            {
                dataPath.Insert(dataPath.Length, "\\");
            }

            //////////////////////////////////////////////////
            StreamReader objReader = File.OpenText(dataPath + "vert.txt");
            string strLine = null;
            while ((strLine = objReader.ReadLine()) != null)
            {
                string[] str;
                List<double> s;
                double val;

                str = strLine.Split('\t');
                s = new List<double>();
                foreach (string ss in str)
                {
                    if (double.TryParse(ss, out val))
                    {
                        s.Add(val);
                    }
                }

                // Each line must carry at least three numbers, taken as x, y and z; any extra
                // numbers are ignored.
                g_BrainPoint.InsertNextPoint(s.ElementAt(0), s.ElementAt(1), s.ElementAt(2));

                point3 pt = new point3();
                pt.x = s.ElementAt(0);
                pt.y = s.ElementAt(1);
                pt.z = s.ElementAt(2);

                // This adds to points without clearing it, so points grows by one entry per line
                // read.
                points.Add(pt);

                s.Clear();
            }
            objReader.Close();

            //////////////////////////////////////////////////   
            g_BrainTri = vtkCellArray.New();
            int[] tri = new int[3];
            // Unmanaged buffer for three ints. It is reused for every triangle, and Marshal.Copy
            // refills it before InsertNextCell reads it.
            IntPtr P = Marshal.AllocHGlobal(3 * sizeof(int));

            String dataPath2 = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            if (dataPath2[dataPath2.Length - 1] != '\\')
            {
                dataPath2.Insert(dataPath2.Length, "\\");
            }

            StreamReader objReadertri = File.OpenText(dataPath2 + "tri.txt");
            string strLinetri = null;
            while ((strLinetri = objReadertri.ReadLine()) != null)
            {
                string[] str;
                List<int> s;
                int val;

                str = strLinetri.Split('\t');
                s = new List<int>();
                foreach (string ss in str)
                {
                    if (int.TryParse(ss, out val))
                    {
                        s.Add(val);
                    }
                }

                // The file's indices start at 1, while VTK point ids start at 0. For example, the
                // line "1\t2\t3" becomes the triangle (0, 1, 2).
                tri[0] = s.ElementAt(0) - 1;
                tri[1] = s.ElementAt(1) - 1;
                tri[2] = s.ElementAt(2) - 1;

                Marshal.Copy(tri, 0, P, tri.Length);

                // Passes the buffer address with a count of 3, so the cell takes the three ids
                // just copied.
                g_BrainTri.InsertNextCell(3, P);

                s.Clear();
            }
            objReadertri.Close();
        }
        //LoadBrain
        public void LoadBrain()
        {
            // Uses the first renderer of the main control; every method in this window draws into
            // that same renderer.
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            
            String dataPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            if (dataPath[dataPath.Length - 1] != '\\')
            {
                dataPath.Insert(dataPath.Length, "\\");
            }
            vtkPolyDataReader brainreader = vtkPolyDataReader.New();
            // The model is read from a file named brain.mof beside the executable.
            brainreader.SetFileName(dataPath + "brain.mof");
            brain = brainreader.GetOutput();
            // Forces the reader to run now, so the point count and coordinates are available to
            // the loop that follows.
            brain.Update();

            // Copies every mesh vertex into points in point-id order. Plot scalars built from
            // points then line up with the mesh.
            for (int i = 0; i < brain.GetNumberOfPoints(); i++)
            {
                point3 pt = new point3();
                pt.x = brain.GetPoint(i)[0];
                pt.y = brain.GetPoint(i)[1];
                pt.z = brain.GetPoint(i)[2];

                points.Add(pt);
            }
            
            //add corner axes

            g_Axes = vtkCubeAxesActor2D.New();
            // Tying the axes to the active camera keeps their labels oriented as the view turns.
            g_Axes.SetCamera(ren.GetActiveCamera());
            g_Axes.SetInput(brain);
            g_Axes.SetFontFactor(0.8);
            g_Axes.SetLabelFormat("%6.4g");
            g_Axes.SetFlyMode(0);
            // Scaling on, with the input set to the brain, makes the axes span the brain's
            // bounding box.
            g_Axes.SetScaling(1);
            g_Axes.SetVisibility(1);
            ren.AddActor2D(g_Axes);

            //set the brain color
            g_brainmapper = vtkPolyDataMapper.New();
            g_brainmapper.SetInput(brain);
            // The brain is colored through g_lut at first; the colorbar combo can switch both the
            // mapper and the color bar to the other table.
            g_brainmapper.SetLookupTable(g_lut);
            // The starting range, -1..1, is symmetric, so a zero scalar falls in the middle of the
            // table, just as after a clear.
            g_brainmapper.SetScalarRange(-1, 1);

            g_BrainActor = vtkActor.New();
            // The actor is only created here; LoadModels adds it to the renderer after this method
            // returns.
            g_BrainActor.SetMapper(g_brainmapper);

            //设置并添加颜色栏
            g_colorbar = vtkScalarBarActor.New();
            g_colorbar.SetLookupTable(g_lut);
            g_colorbar.SetWidth(0.05);
            g_colorbar.SetPosition(0.95, 0.1);
            g_colorbar.SetLabelFormat("%.3g");
            // Not pickable, so clicks in placement mode cannot pick the color bar.
            g_colorbar.PickableOff();
            g_colorbar.VisibilityOn();

            ren.AddActor(g_colorbar);
        }
        
        //LoadModels
        public void LoadModels()
        {
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            // Reads the model, adds the axes and the color bar, and sets g_BrainActor, which the
            // later handlers use as the loaded flag.
            LoadBrain();

            ren.AddActor(g_BrainActor);

            // Fits the camera to everything now in the scene, so the brain fills the view at
            // start-up.
            ren.ResetCamera();
            _renderControl.RenderWindow.GetInteractor().Render();
        }

        //Axes
        private void btnAxes_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox follows the actor's current visibility, not the reverse. Clicking flips
            // visibility and then sets the box to match.
            int Axes = g_Axes.GetVisibility();

            if (Axes == 1)
            {
                checkBox_axes.IsChecked = false;
                g_Axes.VisibilityOff();
            }
            else
            {
                checkBox_axes.IsChecked = true;
                g_Axes.VisibilityOn();
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //ColorBar
        private void btnLut_Click(object sender, RoutedEventArgs e)
        {
            int Lut = g_colorbar.GetVisibility();

            if (Lut == 1)
            {
                checkBox_colorbar.IsChecked = false;
                g_colorbar.VisibilityOff();
            }
            else
            {
                checkBox_colorbar.IsChecked = true;
                g_colorbar.VisibilityOn();
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }      
        //Electrodes
        private void btnElectrodes_Click(object sender, RoutedEventArgs e)
        {
            // Flips each electrode on its own, so electrodes that differ in visibility each swap
            // state. The checkbox ends up showing the state of the last electrode.
            for (int i = 0; i < g_electrodes.Count; i++)
            {
                int visibility = g_electrodes[i].GetVisibility();

                if (visibility == 1)
                {
                    checkBox_electrodes.IsChecked = false;
                    g_electrodes[i].VisibilityOff();
                }
                else
                {
                    checkBox_electrodes.IsChecked = true;
                    g_electrodes[i].VisibilityOn();
                }
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //Labels
        private void btnLabel_Click(object sender, RoutedEventArgs e)
        {
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            // The checkbox has already changed when this runs, so its state picks the new caption
            // visibility.
            if (checkBox_label.IsChecked == false)
            {
                checkBox_label.IsChecked = false;
                for (int i = 0; i < g_elecLableCaptions.Count; i++)
                {
                    g_elecLableCaptions[i].VisibilityOff();
                    // Caption color is the inverse of the background. For example, a black
                    // background (0,0,0) gives white captions (1,1,1).
                    g_elecLableCaptions[i].GetProperty().SetColor(1 - ren.GetBackground()[0], 1 - ren.GetBackground()[1], 1 - ren.GetBackground()[2]);
                }
            }
            else
            {
                checkBox_label.IsChecked = true;
                for (int i = 0; i < g_elecLableCaptions.Count; i++)
                {
                    g_elecLableCaptions[i].VisibilityOn();
                    g_elecLableCaptions[i].GetProperty().SetColor(1 - ren.GetBackground()[0], 1 - ren.GetBackground()[1], 1 - ren.GetBackground()[2]);
                }
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }

        //Load electrodes' position from file
        public void LoadElectrodesFromFile(string filename)
        {
            // Replaces every electrode and caption with those read from an XML file whose root is
            // "Position". Each child element carries red, green, blue and radius attributes and X,
            // Y, Z child elements.
            if (!File.Exists(filename))
                return;

            cbElecNum.Items.Clear();
            // The combo box is rebuilt to "0" plus one item per electrode read, so it stays in
            // step with g_electrodes.
            cbElecNum.Items.Add("0");

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            //clear the original electrodes
            foreach (vtkActor electrode in g_electrodes)
            {
                // Actors must leave the renderer before the lists are cleared; once the lists are
                // empty, nothing refers to them any more.
                ren.RemoveActor(electrode);
            }
            foreach (vtkCaptionActor2D lable in g_elecLableCaptions)
            {
                ren.RemoveActor2D(lable);
            }
            g_electrodes.Clear();
            g_electrodes_source.Clear();
            g_elecLableCaptions.Clear();

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(filename);
            System.Xml.XmlNode root = doc.SelectSingleNode("Position");
            foreach (System.Xml.XmlElement elec in root.ChildNodes)
            {
                string red = elec.GetAttribute("red");
                string green = elec.GetAttribute("green");
                string blue = elec.GetAttribute("blue");
                string radius = elec.GetAttribute("radius");
                string X = elec.SelectSingleNode("X").InnerText;
                string Y = elec.SelectSingleNode("Y").InnerText;
                string Z = elec.SelectSingleNode("Z").InnerText;

                // vtkactor
                vtkSphereSource electrodeSource = vtkSphereSource.New();
                g_electrodes_source.Add(electrodeSource);
                // Numbers parse with the current culture, the same culture SaveElectrodesToFile
                // uses when it writes them.
                electrodeSource.SetRadius(Double.Parse(radius));
                electrodeSource.SetThetaResolution(16);
                electrodeSource.SetPhiResolution(16);

                vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
                shrink.SetInputConnection(electrodeSource.GetOutputPort());
                // A shrink factor of 1 keeps every cell at full size, so the sphere looks as it
                // comes from the source.
                shrink.SetShrinkFactor(1);

                vtkTransform trans = vtkTransform.New();
                // The sphere's center is moved to X, Y, Z by this transform, so the actor's own
                // position stays at zero.
                trans.Translate(Double.Parse(X), Double.Parse(Y), Double.Parse(Z));

                vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
                transFilter.SetTransform(trans);
                transFilter.SetInputConnection(shrink.GetOutputPort());

                vtkPolyDataMapper map = vtkPolyDataMapper.New();
                map.SetInputConnection(transFilter.GetOutputPort());

                vtkActor electrode = vtkActor.New();
                // Added before the caption is made, so g_electrodes.Count is this electrode's
                // 1-based number when the caption text is set.
                g_electrodes.Add(electrode);
                electrode.SetMapper(map);

                electrode.GetProperty().SetColor(Double.Parse(red), Double.Parse(green), Double.Parse(blue));

                ren.AddActor(electrode);

                //LableCaption
                vtkConeSource cone = vtkConeSource.New();
                cone.SetResolution(6);
                vtkCaptionActor2D LableCaption = vtkCaptionActor2D.New();
                // With two electrodes already loaded, the third gets the caption "3.".
                LableCaption.SetCaption(g_electrodes.Count + ".");
                LableCaption.GetProperty().SetColor(1 - ren.GetBackground()[0], 1 - ren.GetBackground()[1], 1 - ren.GetBackground()[2]);
                LableCaption.SetAttachmentPoint(Double.Parse(X), Double.Parse(Y), Double.Parse(Z));
                LableCaption.BorderOff();
                LableCaption.SetPosition(10, 5);
                LableCaption.ThreeDimensionalLeaderOn();
                // The cone output serves as the glyph at the end of the 3D leader line pointing at
                // the electrode.
                LableCaption.SetLeaderGlyph(cone.GetOutput());
                LableCaption.SetWidth(0.05);
                LableCaption.SetHeight(0.05);
                LableCaption.SetMaximumLeaderGlyphSize(10);
                LableCaption.SetLeaderGlyphSize(0.025);
                vtkTextProperty captionTextProperty = new vtkTextProperty();
                captionTextProperty.SetFontSize(8);
                captionTextProperty.SetFontFamilyToArial();
                LableCaption.SetCaptionTextProperty(captionTextProperty);
                // The caption text takes the same color as the caption frame, the inverse of the
                // current background.
                LableCaption.GetCaptionTextProperty().SetColor(LableCaption.GetProperty().GetColor()[0],
                                                                LableCaption.GetProperty().GetColor()[1],
                                                                LableCaption.GetProperty().GetColor()[2]);
                // New captions follow the labels checkbox, so loading does not override the user's
                // choice.
                if (checkBox_label.IsChecked == true)
                {
                    LableCaption.VisibilityOn();
                }
                else
                {
                    LableCaption.VisibilityOff();
                }
                ren.AddActor2D(LableCaption);

                g_elecLableCaptions.Add(LableCaption);

                // Adds the combo item for this electrode, numbered to match its caption.
                cbElecNum.Items.Add(g_electrodes.Count.ToString());
            }

            _renderControl.RenderWindow.GetInteractor().Render();

            // Selects the last electrode. Index 0 is the "0" item, so index Count is the last one.
            cbElecNum.SelectedIndex = g_electrodes.Count;
        }

        //Save electrodes' position to file
        public void SaveElectrodesToFile(string filename)
        {
            // Writes the electrodes in the XML layout that LoadElectrodesFromFile reads back.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null); //创建声明结点
            doc.AppendChild(dec);
            System.Xml.XmlNode root = doc.CreateElement("Position"); //创建根结点
            doc.AppendChild(root);

            //创建电极结点
            for (int i = 0; i < g_electrodes.Count; i++)
            {
                System.Xml.XmlElement elec = doc.CreateElement("Electrode");
                elec.SetAttribute("red", g_electrodes[i].GetProperty().GetColor()[0].ToString());
                elec.SetAttribute("green", g_electrodes[i].GetProperty().GetColor()[1].ToString());
                elec.SetAttribute("blue", g_electrodes[i].GetProperty().GetColor()[2].ToString());
                // Radius is half the actor's height along Z. For example, a Z range of 8 to 12
                // gives 2. A changed sphere radius or a replot size is therefore saved as it
                // appears on screen.
                elec.SetAttribute("radius", Math.Abs(((g_electrodes[i].GetZRange()[1] - g_electrodes[i].GetZRange()[0]) / 2)).ToString());

                System.Xml.XmlElement X = doc.CreateElement("X");
                // The center comes from the actor's bounds, so nudges made with the sliders
                // through SetPosition are saved too.
                X.InnerText = g_electrodes[i].GetCenter()[0].ToString();
                elec.AppendChild(X);

                System.Xml.XmlElement Y = doc.CreateElement("Y");
                Y.InnerText = g_electrodes[i].GetCenter()[1].ToString();
                elec.AppendChild(Y);

                System.Xml.XmlElement Z = doc.CreateElement("Z");
                Z.InnerText = g_electrodes[i].GetCenter()[2].ToString();
                elec.AppendChild(Z);

                root.AppendChild(elec);
            }

            doc.Save(filename);
        }

        //btnSaveElec
        private void btnSaveElec_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Electrdes position files (*.epf)|*.epf|All files (*.*)|*.*";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Cancelling the dialog returns before anything is written.
            SaveElectrodesToFile(saveFileDialog.FileName);
        }
        //btnClearElec
        private void btnClearElec_Click(object sender, RoutedEventArgs e)
        {
            // Removes every electrode and caption from the scene and resets the combo box to the
            // single "0" item, so the four lists and the combo box start again in step.
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            //Clear electrode
            foreach (vtkActor electrode in g_electrodes)
            {
                ren.RemoveActor(electrode);                
            }

            foreach (vtkCaptionActor2D lable in g_elecLableCaptions)
            {
                ren.RemoveActor2D(lable);
            }

            g_electrodes.Clear();
            g_electrodes_source.Clear();
            g_elecLableCaptions.Clear();

            cbElecNum.Items.Clear();
            cbElecNum.Items.Add("0");
            cbElecNum.SelectedIndex = 0;

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //btnLoadElec
        private void btnLoadElec_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "Electrdes position files (*.epf)|*.epf|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = "Electrode position file";

            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            LoadElectrodesFromFile(openFileDialog.FileName);
        }
        //btnPlaceElec
        private void btnPlaceElec_Click(object sender, RoutedEventArgs e)
        {
            // Guards against subscribing the interactor events twice when placement mode is
            // already on.
            if (picker != null)
                return;

            // The press handler records the click and the move handler cancels it. The end handler
            // then places or deletes an electrode.
            _renderControl.RenderWindow.GetInteractor().LeftButtonPressEvt += MainWindow_LeftButtonPressEvt;
            _renderControl.RenderWindow.GetInteractor().EndInteractionEvt += MainWindow_EndInteractionEvt;
            _renderControl.RenderWindow.GetInteractor().MouseMoveEvt += MainWindow_MouseMoveEvt;

            // Creating the picker turns on placement mode; the nudge sliders and btnEndPlace test
            // this field.
            picker = vtkCellPicker.New();
            _renderControl.RenderWindow.GetInteractor().SetPicker(picker);

            btnPlaceElec.IsEnabled = false;
            btnEndPlace.IsEnabled = true;
        }
        //btnEndPlace
        private void btnEndPlace_Click(object sender, RoutedEventArgs e)
        {
            if (picker == null)
                return;

            // Unsubscribes the same three handlers, so clicks on the scene go back to plain camera
            // interaction.
            _renderControl.RenderWindow.GetInteractor().LeftButtonPressEvt -= MainWindow_LeftButtonPressEvt;
            _renderControl.RenderWindow.GetInteractor().EndInteractionEvt -= MainWindow_EndInteractionEvt;
            _renderControl.RenderWindow.GetInteractor().MouseMoveEvt -= MainWindow_MouseMoveEvt;

            // Clearing the picker switches placement mode off, so the four nudge sliders stop
            // acting.
            picker = null;

            btnPlaceElec.IsEnabled = true;
            btnEndPlace.IsEnabled = false;
        }

        //modify electrode
        //X
        private void slider_elec_modify_x_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Nudges apply only while placement mode is on.
            if (picker == null)  //is place mode 
                return;

            if (g_BrainActor == null)// is brain exist
                return;

            // Item k of the combo box refers to g_electrodes[k - 1]; item 0 selects nothing.
            if (cbElecNum.SelectedIndex < 1)// is an electrode selected
                return;

            // SetPosition adds an offset on top of the sphere's built-in translation. Because
            // GetCenter includes this offset, saving and plotting use the moved center.
            g_electrodes[cbElecNum.SelectedIndex - 1].SetPosition(g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[0] + slider_elec_modify_x.Value,
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[1],
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[2]);

            // The caption's anchor moves by the same amount, so the label stays on its electrode.
            double x = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[0] + slider_elec_modify_x.Value;
            double y = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[1];
            double z = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[2];
            g_elecLableCaptions[cbElecNum.SelectedIndex - 1].SetAttachmentPoint(x, y, z);

            _renderControl.RenderWindow.GetInteractor().Render();

            // Resetting to 0 makes every drag a relative step. For example, releasing at 2.5 moves
            // the electrode 2.5 along X, and the slider returns to 0 for the next drag.
            slider_elec_modify_x.Value = 0;
        }
        //Y
        private void slider_elec_modify_y_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (picker == null)  //is place mode 
                return;

            if (g_BrainActor == null)// is brain exist
                return;

            if (cbElecNum.SelectedIndex < 1)// is an electrode selected
                return;

            g_electrodes[cbElecNum.SelectedIndex - 1].SetPosition(g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[0],
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[1] + slider_elec_modify_y.Value,
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[2]);

            double x = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[0];
            double y = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[1] + slider_elec_modify_y.Value;
            double z = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[2];
            g_elecLableCaptions[cbElecNum.SelectedIndex - 1].SetAttachmentPoint(x, y, z);

            _renderControl.RenderWindow.GetInteractor().Render();

            slider_elec_modify_y.Value = 0;
        }
        //Z
        private void slider_elec_modify_z_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (picker == null)  //is place mode 
                return;

            if (g_BrainActor == null)// is brain exist
                return;

            if (cbElecNum.SelectedIndex < 1)// is an electrode selected
                return;

            g_electrodes[cbElecNum.SelectedIndex - 1].SetPosition(g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[0],
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[1],
                                                                g_electrodes[cbElecNum.SelectedIndex - 1].GetPosition()[2] + slider_elec_modify_z.Value);

            double x = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[0];
            double y = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[1];
            double z = g_elecLableCaptions[cbElecNum.SelectedIndex - 1].GetAttachmentPoint()[2] + slider_elec_modify_z.Value;
            g_elecLableCaptions[cbElecNum.SelectedIndex - 1].SetAttachmentPoint(x, y, z);

            _renderControl.RenderWindow.GetInteractor().Render();

            slider_elec_modify_z.Value = 0;
        }
        //Radius
        private void slider_elec_modify_radius_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (picker == null) //is place mode 
                return;

            if (g_BrainActor == null)// is brain exist
                return;

            if (cbElecNum.SelectedIndex < 1)// is an electrode selected
                return;

            // Grows or shrinks the selected sphere's source by the slider value. The change shows
            // up on the next render because the actor's pipeline reads from that source.
            g_electrodes_source[cbElecNum.SelectedIndex - 1].SetRadius(g_electrodes_source[cbElecNum.SelectedIndex - 1].GetRadius()
                                                                        + slider_elec_modify_radius.Value);

            // The result is held within 1.5..3.0, the same span the replot methods use. For
            // example, 2.8 plus 0.5 gives 3.3, which becomes 3.0.
            if (g_electrodes_source[cbElecNum.SelectedIndex - 1].GetRadius() < 1.5)
            {
                g_electrodes_source[cbElecNum.SelectedIndex - 1].SetRadius(1.5);
            }

            if (g_electrodes_source[cbElecNum.SelectedIndex - 1].GetRadius() > 3.0)
            {
                g_electrodes_source[cbElecNum.SelectedIndex - 1].SetRadius(3.0);
            }

            _renderControl.RenderWindow.GetInteractor().Render();

            slider_elec_modify_radius.Value = 0;
        }

        private void MainWindow_MouseMoveEvt(vtkObject sender, vtkObjectEventArgs e)
        {
            // Any motion after the press cancels placement, so a drag that rotates the camera does
            // not also drop an electrode.
            _setupElec = false;
        }

        private void MainWindow_EndInteractionEvt(vtkObject sender, vtkObjectEventArgs e)
        {
            // Placement or deletion goes ahead only after a press with no mouse movement since;
            // the flag is cleared right away so one click acts once.
            if (!_setupElec)
                return;

            _setupElec = false;

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            vtkRenderWindowInteractor interactor = _renderControl.RenderWindow.GetInteractor();
            int x = interactor.GetEventPosition()[0];
            int y = interactor.GetEventPosition()[1];

            // The release must be on exactly the pixel of the press; even one pixel of difference
            // cancels the action.
            if (Math.Abs(x - _xScreen) > 0)
                return;
            if (Math.Abs(y - _yScreen) > 0)
                return;

            // Picks again at the release point, because the prop under the cursor decides between
            // deleting and placing.
            picker.Pick(x, y, 0.0, ren);

            vtkProp ActorPicked = picker.GetViewProp();

            if (ActorPicked == null)
                return;

            // A click on any prop other than the brain deletes the electrode it hits, if any.
            // Clicks on other props do nothing.
            if (ActorPicked != g_BrainActor)
            {
                if (g_electrodes.Count > 0)
                {
                    for (int i = 0; i < g_electrodes.Count; i++)
                    {
                        if (g_electrodes[i] == ActorPicked)
                        {
                            // The same index is removed from the actor, source and caption lists,
                            // so they stay aligned.
                            g_electrodes.Remove(g_electrodes[i]);
                            g_electrodes_source.Remove(g_electrodes_source[i]);

                            ren.RemoveActor2D(g_elecLableCaptions[i]);
                            g_elecLableCaptions.Remove(g_elecLableCaptions[i]);
                            for (int j = 0; j < g_elecLableCaptions.Count; j++)
                            {
                                // Renumbers the remaining captions by position. For example,
                                // deleting electrode 2 of 4 relabels the old 3 and 4 as "2." and
                                // "3.".
                                g_elecLableCaptions[j].SetCaption((j + 1).ToString() + '.');
                            }

                            ren.RemoveActor(ActorPicked);

                            // Numbering is positional, so dropping the last combo item leaves
                            // labels "1" to "n-1" that match the shrunken list.
                            cbElecNum.Items.RemoveAt(cbElecNum.Items.Count - 1);
                            cbElecNum.SelectedIndex = g_electrodes.Count;

                            return;
                        }
                    }
                }

                return;
            }

            double[] P = picker.GetPickPosition();

            // The brain pick at release must equal the press pick exactly; any difference cancels
            // placement.
            if (Math.Abs(P[0] - _xAxis) > 0)
                return;
            if (Math.Abs(P[1] - _yAxis) > 0)
                return;
            if (Math.Abs(P[2] - _zAxis) > 0)
                return;

            ///////////////////////////////////////////////////////

            vtkSphereSource electrodeSource = vtkSphereSource.New();
            // Inserted at the combo box's SelectedIndex, which is Count when the last electrode is
            // selected, so the new sphere is appended. With 3 electrodes and item "1" selected, it
            // lands at index 1 and becomes electrode 2.
            g_electrodes_source.Insert(cbElecNum.SelectedIndex, electrodeSource);//////////////////////
            // Radius and color come from the same sliders that drive the preview sphere, so the
            // placed electrode matches the preview.
            electrodeSource.SetRadius(slider_radius.Value);
            electrodeSource.SetThetaResolution(16);
            electrodeSource.SetPhiResolution(16);

            vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
            shrink.SetInputConnection(electrodeSource.GetOutputPort());
            shrink.SetShrinkFactor(1);

            vtkTransform trans = vtkTransform.New();
            // The sphere's center is moved to the picked surface point, so the actor's own
            // position stays at zero.
            trans.Translate(P[0], P[1], P[2]);

            vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
            transFilter.SetTransform(trans);
            transFilter.SetInputConnection(shrink.GetOutputPort());

            vtkPolyDataMapper map = vtkPolyDataMapper.New();
            map.SetInputConnection(transFilter.GetOutputPort());

            vtkActor electrode = vtkActor.New();
            // Inserted at the same index as its source, keeping g_electrodes and
            // g_electrodes_source aligned.
            g_electrodes.Insert(cbElecNum.SelectedIndex, electrode);/////////////////////////////////
            electrode.SetMapper(map);

            electrode.GetProperty().SetColor(slider_color_red.Value, slider_color_green.Value, slider_color_blue.Value);

            ren.AddActor(electrode);

            //Lable
            vtkConeSource cone = vtkConeSource.New();
            cone.SetResolution(6);
            vtkCaptionActor2D LableCaption = vtkCaptionActor2D.New();
            // Provisional text only; the renumbering loop after the insert sets the final label by
            // position.
            LableCaption.SetCaption(g_electrodes.Count + ".");
            LableCaption.GetProperty().SetColor(1 - ren.GetBackground()[0], 1 - ren.GetBackground()[1], 1 - ren.GetBackground()[2]);
            LableCaption.SetAttachmentPoint(P[0], P[1], P[2]);
            LableCaption.BorderOff();
            LableCaption.SetPosition(10, 5);
            LableCaption.ThreeDimensionalLeaderOn();
            LableCaption.SetLeaderGlyph(cone.GetOutput());
            LableCaption.SetWidth(0.05);
            LableCaption.SetHeight(0.05);
            LableCaption.SetMaximumLeaderGlyphSize(10);
            LableCaption.SetLeaderGlyphSize(0.025);
            vtkTextProperty captionTextProperty = new vtkTextProperty();
            captionTextProperty.SetFontSize(8);
            captionTextProperty.SetFontFamilyToArial();
            LableCaption.SetCaptionTextProperty(captionTextProperty);
            LableCaption.GetCaptionTextProperty().SetColor(LableCaption.GetProperty().GetColor()[0],
                                                            LableCaption.GetProperty().GetColor()[1],
                                                            LableCaption.GetProperty().GetColor()[2]);
            if (checkBox_label.IsChecked == true)
            {
                LableCaption.VisibilityOn();
            }
            else
            {
                LableCaption.VisibilityOff();
            }
            ren.AddActor2D(LableCaption);

            // Inserted at the same index as the actor and source, so all three lists stay aligned
            // before renumbering.
            g_elecLableCaptions.Insert(cbElecNum.SelectedIndex, LableCaption);   /////////////////

            // Renumbers every caption after the insert. An electrode inserted in the middle shifts
            // the labels of the ones after it.
            for (int i = 0; i < g_elecLableCaptions.Count; i++)
            {
                g_elecLableCaptions[i].SetCaption((i + 1).ToString() + '.');
            }

            // The list has grown by one, so one more combo item keeps the numbering in step.
            cbElecNum.Items.Add(g_electrodes.Count.ToString());

            // Selects the last item, so by default the next click appends after the last
            // electrode.
            cbElecNum.SelectedIndex = g_electrodes.Count;

        }

        private void MainWindow_LeftButtonPressEvt(vtkObject sender, vtkObjectEventArgs e)
        {
            // Arms placement; the move handler disarms it if the mouse moves before the release.
            _setupElec = true;

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            vtkRenderWindowInteractor interactor = _renderControl.RenderWindow.GetInteractor();
            int x = interactor.GetEventPosition()[0];
            int y = interactor.GetEventPosition()[1];

            // Stores the press pixel for the exact-match test at the end of the interaction.
            _xScreen = x;
            _yScreen = y;

            picker.Pick(x, y, 0.0, ren);

            vtkProp ActorPicked = picker.GetViewProp();

            // A click on empty space disarms placement, so the release does nothing.
            if (ActorPicked == null)
            {
                _setupElec = false;
                return;
            }

            // A click on a non-brain prop stays armed without storing a position. The end handler
            // treats it as a delete request.
            if (ActorPicked != g_BrainActor)
            {
                return;
            }

            double[] P = picker.GetPickPosition();

            // Stores the picked surface point, which the end handler's own pick must match before
            // an electrode is placed there.
            _xAxis = P[0];
            _yAxis = P[1];
            _zAxis = P[2];
        }

        public void ElecModeShow()
        {
            // Redraws the preview in the second render control. Removing all props first keeps
            // only one preview sphere.
            vtkRenderer ren2 = _renderControl2.RenderWindow.GetRenderers().GetFirstRenderer();
            ren2.RemoveAllViewProps();

            vtkSphereSource electrodeSource = vtkSphereSource.New();
            electrodeSource.SetRadius(slider_radius.Value);
            electrodeSource.SetThetaResolution(16);
            electrodeSource.SetPhiResolution(16);

            vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
            shrink.SetInputConnection(electrodeSource.GetOutputPort());
            shrink.SetShrinkFactor(1);

            vtkTransform trans = vtkTransform.New();
            // A translation by zero keeps the preview at the origin; ResetCamera then frames it.
            trans.Translate(0, 0, 0);

            vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
            transFilter.SetTransform(trans);
            transFilter.SetInputConnection(shrink.GetOutputPort());

            vtkPolyDataMapper map = vtkPolyDataMapper.New();
            map.SetInputConnection(transFilter.GetOutputPort());

            vtkActor electrode = vtkActor.New();
            electrode.SetMapper(map);

            electrode.GetProperty().SetColor(slider_color_red.Value, slider_color_green.Value, slider_color_blue.Value);

            ren2.AddActor(electrode);

            ren2.ResetCamera();
            _renderControl2.RenderWindow.GetInteractor().Render();
        }

        private void slider_electrode_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // g_BrainActor stays null until LoadModels runs, so slider changes raised before the
            // scene exists are ignored.
            if (g_BrainActor != null)
            {
                ElecModeShow();
            }
        }

        private void btnDefaultStyle_Click(object sender, RoutedEventArgs e)
        {
            // Sets the default electrode style, (1, 0, 0) at radius 2, and redraws the preview.
            slider_color_red.Value = 1;
            slider_color_green.Value = 0;
            slider_color_blue.Value = 0;
            slider_radius.Value = 2;

            ElecModeShow();
        }

        private void slider_color_lut_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (g_BrainActor == null)
                return;

            // The slider is taken to run from -1 to 1; (v + 1) / 2 maps it onto 0..1 before
            // scaling to an entry in 0..63.
            double lutValueRatio = slider_color_lut.Value;

            double[] rgb = null;

            if (cbBrainColorbar.SelectedIndex==0)
            {
                // For example, a value of 0 gives (int)(0.5 * 63) = 31; -1 gives entry 0 and 1
                // gives entry 63.
                rgb = g_lut.GetTableValue((int)(((lutValueRatio + 1.0) / 2.0) * 63));
            }
            if (cbBrainColorbar.SelectedIndex == 1)
            {
                rgb = g_lut_red_blue.GetTableValue((int)(((lutValueRatio + 1.0) / 2.0) * 63));
            }

            // Copies the chosen table color into the three color sliders, so the preview and the
            // next placed electrode use it.
            slider_color_red.Value = rgb[0];
            slider_color_green.Value = rgb[1];
            slider_color_blue.Value = rgb[2];

            ElecModeShow();
        }

        //Correlation Matrix
        public void CorrelationMatrixPlot()
        {
            // Draws g_value as a grid of squares on the canvas: black where a value is above the
            // threshold, white otherwise.
            if (g_value.Count == 0)
                return;

            //find max and min
            double max = double.MinValue;
            double min = double.MaxValue;
            for (int i = 0; i < g_value.Count; i++)
            {
                for (int j = 0; j < g_value[i].Count; j++)
                {
                    if (g_value[i][j] > max)
                    {
                        max = g_value[i][j];
                    }

                    if (g_value[i][j] < min)
                    {
                        min = g_value[i][j];
                    }
                }
            }

            double threshold;
            if (checkCMThreshholdAuto.IsChecked == true)
            {
                // Auto threshold is the midpoint of the data. For example, min -0.2 and max 1.0
                // give 0.4.
                threshold = min + (max - min) / 2;
            }
            else
            {
                // In manual mode the text box must hold a number, because Double.Parse throws on
                // anything else.
                threshold = Double.Parse(tbCMThreshold.Text);
            }

            //plot
            int width = g_value.Count;
            // The grid is sized by the larger of the row count and the longest row, so the whole
            // matrix fits in a 200 by 200 area.
            if (g_value.Max(row => row.Count) > g_value.Count)
            {
                width = g_value.Max(row => row.Count);
            }
            cvCorrMat.Children.Clear();
            for (int i = 0; i < g_value.Count; i++)
            {
                for (int j = 0; j < g_value[i].Count; j++)
                {
                    Rectangle rect = new Rectangle();
                    // Each cell is 200 / width units on a side. For example, 4 rows of 6 values
                    // give width 6 and cells about 33.3 units wide.
                    rect.Width = 200.0 / width;
                    rect.Height = 200.0 / width;
                    rect.SetValue(Canvas.LeftProperty, j * 200.0 / width);
                    rect.SetValue(Canvas.TopProperty, i * 200.0 / width);
                    // Strictly greater, so a value equal to the threshold is drawn white.
                    if (g_value[i][j] > threshold)
                    {
                        rect.Fill = Brushes.Black;
                    }
                    else
                    {
                        rect.Fill = Brushes.White;
                    }
                    rect.Stroke = Brushes.Red;
                    cvCorrMat.Children.Add(rect);
                }
            }

            // Writes the threshold used back to the text box, so switching to manual mode starts
            // from the auto value.
            tbCMThreshold.Text = threshold.ToString();
        }
        //btnLoadData
        private void btnLoadData_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = "Data file";                  

            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // g_value is cleared only when the chosen file exists; otherwise the old rows remain
            // and are shown again below.
            if (System.IO.File.Exists(openFileDialog.FileName))
            {
                g_value.Clear();  

                StreamReader fileR = File.OpenText(openFileDialog.FileName);
                string strLine = null;
                while ((strLine = fileR.ReadLine()) != null)
                {
                    string[] str;
                    List<double> valueList;
                    double val;

                    // Parsing matches Window_Loaded: split on tabs, non-numbers dropped, empty
                    // rows kept.
                    str = strLine.Split('\t');
                    valueList = new List<double>();
                    foreach (string s in str)
                    {
                        if (double.TryParse(s, out val))
                        {
                            valueList.Add(val);
                        }
                    }

                    g_value.Add(valueList);
                }

                fileR.Close();
                
            }

            if (g_value.Count == 0)
            {
                label_data_information.Content = "No data loaded.";
                return;
            }

            label_data_information.Content = g_value.Count + "*" + g_value[0].Count + " data loaded.";
            cbLineOfData.Items.Clear();
            for (int index = 0; index < g_value.Count; index++)
            {
                cbLineOfData.Items.Add((index + 1).ToString());
            }
            if (cbLineOfData.Items.Count > 0)
            {
                cbLineOfData.SelectedIndex = 0;
            }

            CorrelationMatrixPlot();
        }
        //Clear Plot
        private void btnClearPlot_Click(object sender, RoutedEventArgs e)
        {
            //clear scalar
            vtkDoubleArray scalars = vtkDoubleArray.New();
            // One zero per vertex, in point-id order, replaces whatever scalars the last plot left
            // on the brain.
            for (int i = 0; i < points.Count; i++)
            {
                scalars.InsertValue(i, 0);
            }
            brain.GetPointData().SetScalars(scalars);

            //Threshold
            if (checkThresholdAuto.IsChecked == true)
            {
                // With the auto range -1..1, every zero falls in the middle of the table.
                g_brainmapper.SetScalarRange(-1, 1);
            }
            else
            {
                // In manual mode both threshold boxes must hold numbers, because Double.Parse
                // throws otherwise.
                g_brainmapper.SetScalarRange(Double.Parse(tbThresholdLow.Text), Double.Parse(tbThresholdHigh.Text));
            }

            ////refresh colorbar
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            // Removing and re-adding the color bar makes it redraw with the mapper's new range.
            ren.RemoveActor2D(g_colorbar);
            ren.AddActor2D(g_colorbar);

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //Gaussian Method
        private void GaussPlot(List<double> _elecValue, double extend)
        {
            // One summed value per vertex, in the same order as points and the brain's point ids.
            double[] value = new double[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                value[i] = 0;
            }

            //calc center
            elecCenter.Clear();
            // Centers come from the actors' current bounds, so slider nudges and replot sizes are
            // taken into account.
            for (int selec = 0; selec < g_electrodes.Count; selec++)
            {
                point3 centerPoint = new point3();
                centerPoint.x = g_electrodes[selec].GetCenter()[0];
                centerPoint.y = g_electrodes[selec].GetCenter()[1];
                centerPoint.z = g_electrodes[selec].GetCenter()[2];
                elecCenter.Add(centerPoint);
            }

            // _elecValue[selec] belongs to electrode selec; callers check that the row has one
            // value per electrode.
            double dz;
            for (int selec = 0; selec < g_electrodes.Count; selec++)
            {
                for (int ppoint = 0; ppoint < points.Count; ppoint++)
                {
                    dz = Math.Abs(points[ppoint].z - elecCenter[selec].z);
                    double dy;
                    dy = Math.Abs(points[ppoint].y - elecCenter[selec].y);
                    double dx;
                    dx = Math.Abs(points[ppoint].x - elecCenter[selec].x);

                    // Each electrode adds its value weighted by exp(-d² / extend), where d² is the
                    // squared distance to the vertex. For example, with extend = 100 (the slider
                    // default) an electrode 10 units away contributes value * exp(-1), about 0.37
                    // of its value. Contributions are summed, not averaged, so electrodes that lie
                    // close together reinforce each other.
                    value[ppoint] = value[ppoint] + _elecValue[selec] * Math.Exp(-(dx * dx + dy * dy + dz * dz) / extend);
                }
            }

            // Scalars are inserted in vertex order, so value i colors brain point i.
            vtkDoubleArray scalars = vtkDoubleArray.New();
            for (int i = 0; i < points.Count; i++)
            {
                scalars.InsertValue(i, value[i]);
            }
            brain.GetPointData().SetScalars(scalars);

            //Threshold
            if (checkThresholdAuto.IsChecked == true)
            {
                // The auto range is symmetric around zero and uses the largest summed magnitude,
                // so zero always sits at the centre of the colorbar. The 0.0001 margin keeps the
                // range non-empty when every value is 0.
                g_brainmapper.SetScalarRange(-value.Max(v => Math.Abs(v)) - 0.0001, value.Max(v => Math.Abs(v)) + 0.0001);
            }
            else
            {
                g_brainmapper.SetScalarRange(Double.Parse(tbThresholdLow.Text), Double.Parse(tbThresholdHigh.Text));
            }

            ////refresh colorbar
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            ren.RemoveActor2D(g_colorbar);
            ren.AddActor2D(g_colorbar);

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //GaussPlot
        private void btnGaussPlot_Click(object sender, RoutedEventArgs e)
        {
            // Spreads the selected data row over the brain with GaussPlot, using the extend slider
            // as the divisor of the squared distance.
            if (g_electrodes.Count == 0)
            {
                System.Windows.MessageBox.Show("Electrodes not exist.");
                return;
            }
            if (g_value.Count == 0 || g_value[0].Count == 0)
            {
                System.Windows.MessageBox.Show("Data not exist.");
                return;
            }
            // The row must hold exactly one value per electrode, because GaussPlot reads
            // _elecValue by electrode index.
            if (g_electrodes.Count != g_value[cbLineOfData.SelectedIndex].Count)
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            GaussPlot(g_value[cbLineOfData.SelectedIndex], slider_gauss_extend.Value);
        }

        /// <summary>
        /// With pow left at 0 it returns the Euclidean distance; any other pow returns the squared
        /// distance. For example, points 3 and 4 apart on two axes give 5, or 25.
        /// </summary>
        double GetDistance(double x1, double y1, double z1, double x2, double y2, double z2, int pow = 0)
        {
            double result = (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2);
            if (pow == 0)
            {
                return (Math.Sqrt(result));
            }
            else
            {
                return (result);
            }
        }
        //Linear method
        double CalcValue(List<double> _elecValue, double x, double y, double z)
        {
            // Inverse-distance weighting with weight 1 / d², where d² is the squared distance from
            // GetDistance with pow 1. Example: values 10 at d² = 1 and 20 at d² = 4 give (10 + 5)
            // / (1 + 0.25) = 12.
            double resultElec = 0;
            double resultR = 0;

            // Reads elecCenter, which LinearPlot refills just before calling this.
            for (int s = 0; s < elecCenter.Count; s++)
            {
                double r = GetDistance(x, y, z, elecCenter[s].x, elecCenter[s].y, elecCenter[s].z, 1);
                // A vertex exactly on an electrode center takes that electrode's value directly,
                // so the weight never divides by zero.
                if (r == 0)
                {
                    return (_elecValue[s]);
                }

                resultElec += _elecValue[s] / r;
                resultR += 1 / r;
            }

            // Dividing by the sum of the weights makes the result a weighted average, so it never
            // leaves the span of the electrode values.
            return (resultElec / resultR);
        }
        //_linearValue
        List<double> _linearValue = new List<double>();
        //LinearPlot
        private void LinearPlot(List<double> _elecValue)
        {
            // Fills every vertex with the inverse-distance average of the electrode values and
            // writes the result into the brain's point scalars.
            _linearValue.Clear();
            for (int i = 0; i < points.Count; i++)
            {
                _linearValue.Add(0.0);
            }

            //calc center
            elecCenter.Clear();
            // Refreshes elecCenter first, because CalcValue reads it for every vertex.
            for (int selec = 0; selec < g_electrodes.Count; selec++)
            {
                point3 centerPoint = new point3();
                centerPoint.x = g_electrodes[selec].GetCenter()[0];
                centerPoint.y = g_electrodes[selec].GetCenter()[1];
                centerPoint.z = g_electrodes[selec].GetCenter()[2];
                elecCenter.Add(centerPoint);
            }

            for (int b = 0; b < points.Count; b++)
            {
                _linearValue[b] = CalcValue(_elecValue, points[b].x, points[b].y, points[b].z);
            }

            vtkDoubleArray scalars = vtkDoubleArray.New();
            for (int i = 0; i < points.Count; i++)
            {
                scalars.InsertValue(i, _linearValue[i]);
            }
            brain.GetPointData().SetScalars(scalars);

            //Threshold
            if (checkThresholdAuto.IsChecked == true)
            {
                // The auto range is padded by 0.0001 on each side. For example, results from 2 to
                // 8 give the range 1.9999..8.0001, which stays non-empty when all the values are
                // equal.
                g_brainmapper.SetScalarRange(_linearValue.Min() - 0.0001, _linearValue.Max() + 0.0001);
            }
            else
            {
                g_brainmapper.SetScalarRange(Double.Parse(tbThresholdLow.Text), Double.Parse(tbThresholdHigh.Text));
            }

            ////refresh colorbar
            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            ren.RemoveActor2D(g_colorbar);
            ren.AddActor2D(g_colorbar);

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //btnLinearPlot
        private void btnLinearPlot_Click(object sender, RoutedEventArgs e)
        {
            if (g_electrodes.Count == 0)
            {
                System.Windows.MessageBox.Show("Electrodes not exist.");
                return;
            }
            if (g_value.Count == 0 || g_value[0].Count == 0)
            {
                System.Windows.MessageBox.Show("Data not exist.");
                return;
            }
            // The row must hold exactly one value per electrode, the same rule as the Gaussian
            // button.
            if (g_electrodes.Count != g_value[cbLineOfData.SelectedIndex].Count)
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            // The row index comes from the data-line combo box, whose items are 1-based labels for
            // 0-based rows.
            LinearPlot(g_value[cbLineOfData.SelectedIndex]);
        }


        //Save
        private void SaveResult_CurrentResult()
        {
            // Saves the main view as one BMP file through an off-screen render of the current
            // renderer.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp|All files (*.*)|*.*";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            // Rendering off-screen while the image is captured; it is switched back on screen once
            // the file is written.
            _renderControl.RenderWindow.OffScreenRenderingOn();
            vtkRenderLargeImage renderLarge = vtkRenderLargeImage.New();
            renderLarge.SetInput(ren);
            // A magnification of 1 keeps the image the size of the render window.
            renderLarge.SetMagnification(1);

            //写入BMP
            vtkBMPWriter bmpWriter = vtkBMPWriter.New();
            bmpWriter.SetInputConnection(renderLarge.GetOutputPort());
            bmpWriter.SetFileName(saveFileDialog.FileName);
            // Marking the source modified makes the writer render the scene again instead of
            // reusing an older image.
            renderLarge.Modified();
            bmpWriter.Write();

            _renderControl.RenderWindow.OffScreenRenderingOff();
            
        }
        //Save Gaussian picture
        private void SaveResult_AllGaussMapping()
        {
            // Every data line must hold exactly one value per electrode, in electrode order.
            if (g_value.Any(line => line.Count != g_electrodes.Count))
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Runs over every data row: plot it, render it off-screen and write one numbered file
            // per row.
            for (int index = 0; index < cbLineOfData.Items.Count; index++)
            {
                GaussPlot(g_value[index], slider_gauss_extend.Value);

                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
                _renderControl.RenderWindow.OffScreenRenderingOn();
                vtkRenderLargeImage renderLarge = vtkRenderLargeImage.New();
                renderLarge.SetInput(ren);
                renderLarge.SetMagnification(1);

                //写入BMP
                vtkBMPWriter bmpWriter = vtkBMPWriter.New();
                bmpWriter.SetInputConnection(renderLarge.GetOutputPort());
                // The number is spliced in before the extension, starting at 1. For example,
                // map.bmp becomes map1.bmp, map2.bmp and so on.
                bmpWriter.SetFileName(saveFileDialog.FileName.Remove(saveFileDialog.FileName.LastIndexOf('.')) + (index + 1).ToString() + ".bmp");
                renderLarge.Modified();
                bmpWriter.Write();

                _renderControl.RenderWindow.OffScreenRenderingOff();
            }
        }
        //Save Linear picture
        private void SaveResult_AllLinearMapping()
        {
            // Every data line must hold exactly one value per electrode, in electrode order.
            if (g_value.Any(line => line.Count != g_electrodes.Count))
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Same loop as the Gaussian export, but each row is drawn with LinearPlot.
            for (int index = 0; index < cbLineOfData.Items.Count; index++)
            {
                LinearPlot(g_value[index]);

                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
                _renderControl.RenderWindow.OffScreenRenderingOn();
                vtkRenderLargeImage renderLarge = vtkRenderLargeImage.New();
                renderLarge.SetInput(ren);
                renderLarge.SetMagnification(1);

                //写入BMP
                vtkBMPWriter bmpWriter = vtkBMPWriter.New();
                bmpWriter.SetInputConnection(renderLarge.GetOutputPort());
                // Same naming as the Gaussian export: the chosen name without its extension, then
                // the 1-based row number and ".bmp".
                bmpWriter.SetFileName(saveFileDialog.FileName.Remove(saveFileDialog.FileName.LastIndexOf('.')) + (index + 1).ToString() + ".bmp");
                renderLarge.Modified();
                bmpWriter.Write();

                _renderControl.RenderWindow.OffScreenRenderingOff();
            }
        }
        //Save spheres according to Electrodes' value
        private void SaveResult_AllElectrodesPower()
        {
            // Every data line must hold at least one value, and no more than there are electrodes.
            if (g_value.Any(line => line.Count == 0 || line.Count > g_electrodes.Count))
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Each row resizes and recolors the electrodes before its image is written, so the
            // electrodes keep the last row's look afterwards.
            for (int index = 0; index < cbLineOfData.Items.Count; index++)
            {
                // Auto range scales each row by its own min and max; fixed range uses the two text
                // boxes for every row.
                if (rbDataScale_AutoRange.IsChecked == true)
                {
                    Electrodes_replot(g_value[index]);
                }

                if (rbDataScale_FixRange.IsChecked == true)
                {
                    Electrodes_replot(g_value[index], Double.Parse(tbTreshhold_data_scale_low.Text), Double.Parse(tbTreshhold_data_scale_high.Text));
                }

                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
                _renderControl.RenderWindow.OffScreenRenderingOn();
                vtkRenderLargeImage renderLarge = vtkRenderLargeImage.New();
                renderLarge.SetInput(ren);
                renderLarge.SetMagnification(1);

                //写入BMP
                vtkBMPWriter bmpWriter = vtkBMPWriter.New();
                bmpWriter.SetInputConnection(renderLarge.GetOutputPort());
                bmpWriter.SetFileName(saveFileDialog.FileName.Remove(saveFileDialog.FileName.LastIndexOf('.')) + (index + 1).ToString() + ".bmp");
                renderLarge.Modified();
                bmpWriter.Write();

                _renderControl.RenderWindow.OffScreenRenderingOff();
            }
        }

        //btnSave
        private void btnSaveResult_Click(object sender, RoutedEventArgs e)
        {
            // The export style combo picks one of four modes: current view, all Gaussian maps, all
            // linear maps, or all electrode replots.
            if (cbExportStyle.SelectedIndex == 0)
            {
                SaveResult_CurrentResult();
            }

            if (cbExportStyle.SelectedIndex == 1)
            {
                SaveResult_AllGaussMapping();

                System.Windows.MessageBox.Show("Done!");
            }

            if (cbExportStyle.SelectedIndex == 2)
            {
                SaveResult_AllLinearMapping();

                System.Windows.MessageBox.Show("Done!");
            }

            if (cbExportStyle.SelectedIndex == 3)
            {
                SaveResult_AllElectrodesPower();

                System.Windows.MessageBox.Show("Done!");
            }
        }

        //Load Camera Parameters
        public void LoadCameraFromFile(string filename)
        {
            // Reads the camera from an XML file whose root is "Viewport". Each child element
            // supplies PositionX/Y/Z, FocalPointX/Y/Z and Roll.
            if (!File.Exists(filename))
                return;
                       
            vtkCamera cam = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().GetActiveCamera();

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);

            System.Xml.XmlNode root = doc.SelectSingleNode("Viewport");
            // Every child is applied in turn, so with several children the last one decides the
            // final camera.
            foreach (System.Xml.XmlElement vp in root.ChildNodes)
            {
                string positionX = vp.SelectSingleNode("PositionX").InnerText;
                string positionY = vp.SelectSingleNode("PositionY").InnerText;
                string positionZ = vp.SelectSingleNode("PositionZ").InnerText;
                string focalpointX = vp.SelectSingleNode("FocalPointX").InnerText;
                string focalpointY = vp.SelectSingleNode("FocalPointY").InnerText;
                string focalpointZ = vp.SelectSingleNode("FocalPointZ").InnerText;
                string roll = vp.SelectSingleNode("Roll").InnerText;

                // Values parse with the current culture, matching how SaveCameraToFile writes
                // them.
                cam.SetPosition(Double.Parse(positionX), Double.Parse(positionY), Double.Parse(positionZ));
                cam.SetFocalPoint(Double.Parse(focalpointX), Double.Parse(focalpointY), Double.Parse(focalpointZ));
                cam.SetRoll(Double.Parse(roll));

                // The clipping range is recomputed for the new position, so parts of the scene are
                // not cut away.
                _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().ResetCameraClippingRange();
                _renderControl.RenderWindow.Render();
                _renderControl.RenderWindow.GetInteractor().Render();
            }
        }
        //SaveCamaraToFile
        public void SaveCameraToFile(string filename)
        {
            // Writes the active camera's position, focal point and roll as one Camera element
            // under Viewport, in the layout LoadCameraFromFile reads.
            vtkCamera cam = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().GetActiveCamera();

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null); //创建声明结点
            doc.AppendChild(dec);
            System.Xml.XmlNode root = doc.CreateElement("Viewport"); //创建根结点
            doc.AppendChild(root);

            //Camera
            System.Xml.XmlElement camera = doc.CreateElement("Camera");
            System.Xml.XmlElement positionX = doc.CreateElement("PositionX");
            positionX.InnerText = cam.GetPosition()[0].ToString();
            camera.AppendChild(positionX);
            System.Xml.XmlElement positionY = doc.CreateElement("PositionY");
            positionY.InnerText = cam.GetPosition()[1].ToString();
            camera.AppendChild(positionY);
            System.Xml.XmlElement positionZ = doc.CreateElement("PositionZ");
            positionZ.InnerText = cam.GetPosition()[2].ToString();
            camera.AppendChild(positionZ);
            System.Xml.XmlElement focalpointX = doc.CreateElement("FocalPointX");
            focalpointX.InnerText = cam.GetFocalPoint()[0].ToString();
            camera.AppendChild(focalpointX);
            System.Xml.XmlElement focalpointY = doc.CreateElement("FocalPointY");
            focalpointY.InnerText = cam.GetFocalPoint()[1].ToString();
            camera.AppendChild(focalpointY);
            System.Xml.XmlElement focalpointZ = doc.CreateElement("FocalPointZ");
            focalpointZ.InnerText = cam.GetFocalPoint()[2].ToString();
            camera.AppendChild(focalpointZ);
            System.Xml.XmlElement roll = doc.CreateElement("Roll");
            roll.InnerText = cam.GetRoll().ToString();
            camera.AppendChild(roll);
            root.AppendChild(camera);

            doc.Save(filename);
        }
        //Save Camera Position file
        private void btnSaveCamera_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Camera positon files (*.cpf)|*.cpf|All files (*.*)|*.*";
           
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            SaveCameraToFile(saveFileDialog.FileName);
        }
        //Load Camera Position file
        private void btnLoadCamera_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Camera position files (*.cpf)|*.cpf|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = "Camera position file";
                       
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            LoadCameraFromFile(openFileDialog.FileName);
        }
        //cbElecNum_SelectionChanged
        private void cbElecNum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        //btnCMThreshold
        private void btnCMThreshold_Click(object sender, RoutedEventArgs e)
        {
            CorrelationMatrixPlot();
        }

        //btnPlotConnection
        private void btnPlotConnection_Click(object sender, RoutedEventArgs e)
        {
            // Draws a tube between electrodes i and j for each off-diagonal matrix value above the
            // threshold, replacing any tubes from an earlier run.
            if (g_value.Count == 0)
            {
                System.Windows.MessageBox.Show("Data not exist.");
                return;
            }
            // The data must be square, with every row as long as the number of rows.
            if (g_value.Any(row => row.Count != g_value.Count))
            {
                System.Windows.MessageBox.Show("This data is not a Correlation Matrix");
                return;
            }
            // Row i and column j index electrodes i and j, so there must be at least as many
            // electrodes as rows.
            if (g_value.Count > g_electrodes.Count)
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            //find max and min
            double max = g_value[0][0];
            double min = g_value[0][0];
            for (int i = 0; i < g_value.Count; i++)
            {
                for (int j = 0; j < g_value[0].Count; j++)
                {
                    if (g_value[i][j] > max)
                    {
                        max = g_value[i][j];
                    }

                    if (g_value[i][j] < min)
                    {
                        min = g_value[i][j];
                    }
                }
            }

            //threshold
            double threshold;
            if (checkCMThreshholdAuto.IsChecked == true)
            {
                // Same midpoint rule as the grid. For example, values from 0 to 0.8 give 0.4.
                threshold = min + (max - min) / 2;
            }
            else
            {
                threshold = Double.Parse(tbCMThreshold.Text);
            }

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            //clear connection
            for (int i = 0; i < g_connection.Count; i++)
            {
                ren.RemoveActor(g_connection[i]);
            }
            g_connection.Clear();

            for (int i = 0; i < g_value.Count; i++)
            {
                for (int j = 0; j < g_value[0].Count; j++)
                {
                    // The diagonal is skipped. A symmetric matrix above the threshold at both (i,
                    // j) and (j, i) yields two tubes on the same segment.
                    if (g_value[i][j] > threshold && i != j)
                    {
                        vtkPoints points = vtkPoints.New();
                        vtkPolyData poly = vtkPolyData.New();

                        // The ends are the electrodes' current centers, including slider nudges.
                        points.InsertPoint(0, g_electrodes[i].GetCenter()[0], g_electrodes[i].GetCenter()[1], g_electrodes[i].GetCenter()[2]);
                        points.InsertPoint(1, g_electrodes[j].GetCenter()[0], g_electrodes[j].GetCenter()[1], g_electrodes[j].GetCenter()[2]);

                        vtkCellArray lines = vtkCellArray.New();
                        lines.InsertNextCell(2);
                        lines.InsertCellPoint(0);
                        lines.InsertCellPoint(1);

                        poly.SetPoints(points);
                        poly.SetLines(lines);

                        // A line through the two centers gets an 8-sided tube of radius 0.5.
                        vtkTubeFilter cylinder = vtkTubeFilter.New();
                        cylinder.SetNumberOfSides(8);
                        cylinder.SetInput(poly);
                        cylinder.SetRadius(0.5);

                        vtkPolyDataMapper cylinderMapper = vtkPolyDataMapper.New();
                        cylinderMapper.SetInputConnection(cylinder.GetOutputPort());

                        vtkActor cylinderActor = vtkActor.New();
                        cylinderActor.SetMapper(cylinderMapper);
                        if (cbConnectionColorStyle.SelectedIndex == 0)
                        {
                            cylinderActor.GetProperty().SetDiffuseColor(0, 1.0, 1.0);
                        }
                        if (cbConnectionColorStyle.SelectedIndex == 1)
                        {
                            if (checkConnectRangeAuto.IsChecked == true)
                            {
                                // In auto range the value is scaled between the matrix min and
                                // max. For example, min 0, max 1 and value 0.5 give entry
                                // (int)31.5 = 31.
                                double[] rgbcol = g_lut.GetTableValue((int)(((g_value[i][j] - min) / (max - min)) * 63));
                                cylinderActor.GetProperty().SetDiffuseColor(rgbcol[0], rgbcol[1], rgbcol[2]);
                            }
                            else
                            {
                                // In manual range the two text boxes define the span, and the
                                // entry is clamped to 0..63 so values outside the span take the
                                // end colors.
                                int index = (int)(((g_value[i][j] - Double.Parse(tbConnectRangeLow.Text)) / (Double.Parse(tbConnectRangeHigh.Text) - Double.Parse(tbConnectRangeLow.Text))) * 63);
                                if (index < 0)
                                {
                                    index = 0;
                                }
                                if (index > 63)
                                {
                                    index = 63;
                                }
                                double[] rgbcol = g_lut.GetTableValue(index);
                                cylinderActor.GetProperty().SetDiffuseColor(rgbcol[0], rgbcol[1], rgbcol[2]);
                            }
                        }
                        if (cbConnectionColorStyle.SelectedIndex == 2)
                        {
                            if (checkConnectRangeAuto.IsChecked == true)
                            {
                                double[] rgbcol = g_lut_red_blue.GetTableValue((int)(((g_value[i][j] - min) / (max - min)) * 63));
                                cylinderActor.GetProperty().SetDiffuseColor(rgbcol[0], rgbcol[1], rgbcol[2]);
                            }
                            else
                            {
                                int index = (int)(((g_value[i][j] - Double.Parse(tbConnectRangeLow.Text)) / (Double.Parse(tbConnectRangeHigh.Text) - Double.Parse(tbConnectRangeLow.Text))) * 63);
                                if (index < 0)
                                {
                                    index = 0;
                                }
                                if (index > 63)
                                {
                                    index = 63;
                                }
                                double[] rgbcol = g_lut_red_blue.GetTableValue(index);
                                cylinderActor.GetProperty().SetDiffuseColor(rgbcol[0], rgbcol[1], rgbcol[2]);
                            }
                        }
                        // Specular settings give the tubes a highlight, so their round shape
                        // shows.
                        cylinderActor.GetProperty().SetSpecular(.3);
                        cylinderActor.GetProperty().SetSpecularPower(30);

                        ren.AddActor(cylinderActor);
                        g_connection.Add(cylinderActor);
                    }
                }
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        /// <summary>
        /// Tube actors from the last connection plot, kept so the next plot can remove them.
        /// </summary>
        List<vtkActor> g_connection = new List<vtkActor>();

        //brain's opacity
        private void slider_brain_opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (g_BrainActor == null)
                return;

            // Only the brain's opacity changes; electrodes, tubes and captions keep their own.
            g_BrainActor.GetProperty().SetOpacity(slider_brain_opacity.Value);

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //brain's colorbar
        private void cbBrainColorbar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (g_BrainActor == null)
                return;

            // Switches the brain mapper and the color bar together, so the bar always shows the
            // table the surface uses.
            if (cbBrainColorbar.SelectedIndex == 0)
            {
                g_brainmapper.SetLookupTable(g_lut);
                g_colorbar.SetLookupTable(g_lut);
            }

            if (cbBrainColorbar.SelectedIndex == 1)
            {
                g_brainmapper.SetLookupTable(g_lut_red_blue);
                g_colorbar.SetLookupTable(g_lut_red_blue);
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //connection's colorbar
        private void cbConnectionColorStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (g_BrainActor == null)
                return;

            // Redraws only the grid canvas. Tube colors follow the combo box the next time the
            // connection plot runs.
            CorrelationMatrixPlot();

            _renderControl.RenderWindow.GetInteractor().Render();
        }

        //replotElectrodes by data value
        private void Electrodes_replot(List<double> _elecValue)
        {
            // Resizes and recolors the first _elecValue.Count electrodes from one data row, scaled
            // by the row's own min and max. Electrodes beyond the row length keep their current
            // look.
            double[] value = new double[_elecValue.Count];
            for (int i = 0; i < _elecValue.Count; i++)
            {
                value[i] = _elecValue[i];
            }
            // Min and max start at the first value; callers ensure the row is not empty.
            double max = value[0];
            double min = value[0];
            for (int i = 0; i < _elecValue.Count; i++)
            {
                if (value[i] > max)
                {
                    max = value[i];
                }
                if (value[i] < min)
                {
                    min = value[i];
                }
            }

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
            
            //remove and plot again
            for (int slec = 0; slec < _elecValue.Count; slec++)
            {
                double ratio;
                if (max > min)
                {   //having different values
                    // For example, min 2, max 6 and value 5 give 0.75, so the radius is 2.625 and
                    // the table entry is (int)47.25 = 47.
                    ratio = (value[slec] - min) / (max - min);    // 0~1
                }
                else
                {   //having the same values
                    // When every value is equal, each electrode gets ratio 0.5: radius 2.25 and
                    // table entry 31.
                    ratio = 0.5;
                }
                vtkSphereSource electrodeSource = vtkSphereSource.New();
                electrodeSource.SetRadius(1.5 + ratio * 1.5);   // 1.5~3
                electrodeSource.SetThetaResolution(16);
                electrodeSource.SetPhiResolution(16);

                vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
                shrink.SetInputConnection(electrodeSource.GetOutputPort());
                shrink.SetShrinkFactor(1);

                vtkTransform trans = vtkTransform.New();
                // The translation uses the old actor's center, so any SetPosition nudge is folded
                // into the new sphere and the new actor's own position stays at zero.
                trans.Translate(g_electrodes[slec].GetCenter()[0], g_electrodes[slec].GetCenter()[1], g_electrodes[slec].GetCenter()[2]);

                vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
                transFilter.SetTransform(trans);
                transFilter.SetInputConnection(shrink.GetOutputPort());

                vtkPolyDataMapper map = vtkPolyDataMapper.New();
                map.SetInputConnection(transFilter.GetOutputPort());

                vtkActor electrode = vtkActor.New();
                electrode.SetMapper(map);

                // The electrode colorbar combo picks the table; any other index leaves the default
                // actor color.
                if (cbElecColorbar.SelectedIndex == 0)
                {
                    double[] rgbcolor = g_lut.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }
                if (cbElecColorbar.SelectedIndex == 1)
                {
                    double[] rgbcolor = g_lut_red_blue.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }

                // The new actor and its sphere source replace the old ones at the same index, so
                // captions and sources stay matched by position.
                ren.RemoveActor(g_electrodes[slec]);
                g_electrodes.RemoveAt(slec);
                g_electrodes.Insert(slec, electrode);
                ren.AddActor(g_electrodes[slec]);
                g_electrodes_source[slec] = electrodeSource;

                // Renders after each electrode, so the scene updates one sphere at a time.
                _renderControl.RenderWindow.GetInteractor().Render();
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //replotElectrodes by data value, fix range
        private void Electrodes_replot(List<double> _elecValue, double min, double max)
        {
            // Same as the auto-range replot, but the ratio comes from a fixed min and max given by
            // the caller.
            double[] value = new double[_elecValue.Count];
            for (int i = 0; i < _elecValue.Count; i++)
            {
                value[i] = _elecValue[i];
            }
            // Swaps the bounds when they arrive reversed. For example, low 5 and high 1 become min
            // 1 and max 5, and a value of 3 then gets ratio 0.5.
            if (max < min)
            {
                double temp = max;
                max = min;
                min = temp;
            }

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            //remove and plot again
            for (int slec = 0; slec < _elecValue.Count; slec++)
            {
                double ratio;
                if (max > min)
                {   //having different values
                    ratio = (value[slec] - min) / (max - min);    // 0~1
                }
                else
                {   //having the same values
                    ratio = 0.5;
                }
                vtkSphereSource electrodeSource = vtkSphereSource.New();
                electrodeSource.SetRadius(1.5 + ratio * 1.5);   // 1.5~3
                electrodeSource.SetThetaResolution(16);
                electrodeSource.SetPhiResolution(16);

                vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
                shrink.SetInputConnection(electrodeSource.GetOutputPort());
                shrink.SetShrinkFactor(1);

                vtkTransform trans = vtkTransform.New();
                trans.Translate(g_electrodes[slec].GetCenter()[0], g_electrodes[slec].GetCenter()[1], g_electrodes[slec].GetCenter()[2]);

                vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
                transFilter.SetTransform(trans);
                transFilter.SetInputConnection(shrink.GetOutputPort());

                vtkPolyDataMapper map = vtkPolyDataMapper.New();
                map.SetInputConnection(transFilter.GetOutputPort());

                vtkActor electrode = vtkActor.New();
                electrode.SetMapper(map);

                if (cbElecColorbar.SelectedIndex == 0)
                {
                    double[] rgbcolor = g_lut.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }
                if (cbElecColorbar.SelectedIndex == 1)
                {
                    double[] rgbcolor = g_lut_red_blue.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }

                // The new actor and source replace the old ones at the same index, so captions and
                // data columns stay matched.
                ren.RemoveActor(g_electrodes[slec]);
                g_electrodes.RemoveAt(slec);
                g_electrodes.Insert(slec, electrode);
                ren.AddActor(g_electrodes[slec]);
                g_electrodes_source[slec] = electrodeSource;

                _renderControl.RenderWindow.GetInteractor().Render();
            }

            _renderControl.RenderWindow.GetInteractor().Render();
        }
        //btnRpElecUsingLineData
        private void btnRpElecUsingLineData_Click(object sender, RoutedEventArgs e)
        {
            // Also rejects a selected row with no values, because the auto-range replot reads its
            // first value.
            if (g_value.Count == 0 || g_value[cbLineOfData.SelectedIndex].Count == 0)
            {
                System.Windows.MessageBox.Show("Data not exist.");
                return;
            }
            // A line may hold fewer values than there are electrodes, but not more.
            if (g_value[cbLineOfData.SelectedIndex].Count > g_electrodes.Count)
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            // The two radio buttons pick auto or fixed scaling; the fixed range comes from the two
            // data-scale text boxes.
            if (rbDataScale_AutoRange.IsChecked == true)
            {
                Electrodes_replot(g_value[cbLineOfData.SelectedIndex]);
            }

            if (rbDataScale_FixRange.IsChecked == true)
            {
                Electrodes_replot(g_value[cbLineOfData.SelectedIndex], Double.Parse(tbTreshhold_data_scale_low.Text), Double.Parse(tbTreshhold_data_scale_high.Text));
            }
        }

        //btnRpElecUsingConnection
        private void btnRpElecUsingConnection_Click(object sender, RoutedEventArgs e)
        {
            // Sizes and colors each electrode by the mean of its matrix row, so electrodes with
            // stronger average connection come out larger.
            if (g_value.Count == 0)
            {
                System.Windows.MessageBox.Show("Data not exist.");
                return;
            }
            // The same square-matrix and electrode-count rules as the connection plot.
            if (g_value.Any(row => row.Count != g_value.Count))
            {
                System.Windows.MessageBox.Show("This data is not a Correlation Matrix");
                return;
            }
            if (g_value.Count > g_electrodes.Count)
            {
                System.Windows.MessageBox.Show("Electrodes number not match data.");
                return;
            }

            //calc electrode value
            double[] value = new double[g_value[cbLineOfData.SelectedIndex].Count];
            for (int i = 0; i < g_value.Count; i++)
            {
                double temp = 0;
                for (int j = 0; j < g_value[i].Count; j++)
                {
                    // Row mean, summed one term at a time. For example, the row [1, 0.5, 0.3]
                    // gives 0.6.
                    temp = temp + (g_value[i][j] / g_value[i].Count);
                }

                value[i] = temp;
            }           

            double max = value[0];
            double min = value[0];
            for (int i = 0; i < g_value[cbLineOfData.SelectedIndex].Count; i++)
            {
                if (value[i] > max)
                {
                    max = value[i];
                }
                if (value[i] < min)
                {
                    min = value[i];
                }
            }

            vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

            //remove and plot again
            for (int slec = 0; slec < g_value[cbLineOfData.SelectedIndex].Count; slec++)
            {
                double ratio;
                if (max > min)
                {   //having different values
                    // The means are scaled onto 0..1 between their own min and max, then onto
                    // radius 1.5..3 and table entries 0..63.
                    ratio = (value[slec] - min) / (max - min);    // 0~1
                }
                else
                {   //having the same values
                    ratio = 0.5;
                }
                vtkSphereSource electrodeSource = vtkSphereSource.New();
                electrodeSource.SetRadius(1.5 + ratio * 1.5);   // 1.5~3
                electrodeSource.SetThetaResolution(16);
                electrodeSource.SetPhiResolution(16);

                vtkShrinkPolyData shrink = vtkShrinkPolyData.New();
                shrink.SetInputConnection(electrodeSource.GetOutputPort());
                shrink.SetShrinkFactor(1);

                vtkTransform trans = vtkTransform.New();
                trans.Translate(g_electrodes[slec].GetCenter()[0], g_electrodes[slec].GetCenter()[1], g_electrodes[slec].GetCenter()[2]);

                vtkTransformPolyDataFilter transFilter = vtkTransformPolyDataFilter.New();
                transFilter.SetTransform(trans);
                transFilter.SetInputConnection(shrink.GetOutputPort());

                vtkPolyDataMapper map = vtkPolyDataMapper.New();
                map.SetInputConnection(transFilter.GetOutputPort());

                vtkActor electrode = vtkActor.New();
                electrode.SetMapper(map);

                // Style 0 uses a fixed color (1, 0, 0); styles 1 and 2 take the color from g_lut
                // or g_lut_red_blue by ratio.
                if (cbConnectionColorStyle.SelectedIndex == 0)
                {
                    electrode.GetProperty().SetColor(1, 0, 0);
                }
                if (cbConnectionColorStyle.SelectedIndex == 1)
                {
                    double[] rgbcolor = g_lut.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }
                if (cbConnectionColorStyle.SelectedIndex == 2)
                {
                    double[] rgbcolor = g_lut_red_blue.GetTableValue((int)(ratio * 63));
                    electrode.GetProperty().SetColor(rgbcolor[0], rgbcolor[1], rgbcolor[2]);
                }
                                
                // Replaced at the same index, keeping g_electrodes and g_electrodes_source aligned
                // with the captions.
                ren.RemoveActor(g_electrodes[slec]);
                g_electrodes.RemoveAt(slec);
                g_electrodes.Insert(slec, electrode);
                ren.AddActor(g_electrodes[slec]);
                g_electrodes_source[slec] = electrodeSource;

                _renderControl.RenderWindow.GetInteractor().Render();
            }
                        
            _renderControl.RenderWindow.GetInteractor().Render();
        }

        //rbBgcolor_Black or White
        private void rbBgcolor_change_Click(object sender, RoutedEventArgs e)
        {
            // Sets the axes and the captions to the opposite color of the new background so they
            // stay readable; new captions follow the same inverse rule.
            if (rbBgcolor_black.IsChecked == true)
            {
                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

                ren.SetBackground(0, 0, 0);
                g_Axes.GetProperty().SetColor(1, 1, 1);
                for (int i = 0; i < g_elecLableCaptions.Count; i++)
                {
                    g_elecLableCaptions[i].GetProperty().SetColor(1, 1, 1);
                }

                _renderControl.RenderWindow.GetInteractor().Render();
            }

            if (rbBgcolor_white.IsChecked == true)
            {
                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();

                ren.SetBackground(1, 1, 1);
                g_Axes.GetProperty().SetColor(0, 0, 0);
                for (int i = 0; i < g_elecLableCaptions.Count; i++)
                {
                    g_elecLableCaptions[i].GetProperty().SetColor(0, 0, 0);
                }

                _renderControl.RenderWindow.GetInteractor().Render();
            }
        }
        //rbCameraPosition
        private void rbCameraPosition_change_Click(object sender, RoutedEventArgs e)
        {
            if (rbCameraPosition_reset.IsChecked == true)
            {
                vtkRenderer ren = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer();
                // The reset option refits the camera to the whole scene.
                ren.ResetCamera();
                _renderControl.RenderWindow.GetInteractor().Render();
            }
            else
            {
                vtkCamera cam = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().GetActiveCamera();
                
                double posX, posY, posZ;
                double fpX, fpY, fpZ;

                posX = cam.GetPosition()[0];
                posY = cam.GetPosition()[1];
                posZ = cam.GetPosition()[2];
                fpX = cam.GetFocalPoint()[0];
                fpY = cam.GetFocalPoint()[1];
                fpZ = cam.GetFocalPoint()[2];

                // For example, focal point (0,0,0) and camera at (3,4,0) give a distance of 5; the
                // X-forward option then moves the camera to (5,0,0).
                double dis;
                // The camera keeps its current distance from the focal point. The chosen axis
                // coordinate is the focal point's plus or minus that distance, and the other two
                // coordinates are copied from the focal point.
                dis = Math.Sqrt((posX - fpX) * (posX - fpX) + (posY - fpY) * (posY - fpY) + (posZ - fpZ) * (posZ - fpZ));

                if (rbCameraPosition_X_forward.IsChecked == true)
                {
                    cam.SetPosition(fpX + dis, fpY, fpZ);
                }

                if (rbCameraPosition_X_backward.IsChecked == true)
                {
                    cam.SetPosition(fpX - dis, fpY, fpZ);
                }

                if (rbCameraPosition_Y_forward.IsChecked == true)
                {
                    cam.SetPosition(fpX, fpY + dis, fpZ);
                }

                if (rbCameraPosition_Y_backward.IsChecked == true)
                {
                    cam.SetPosition(fpX, fpY - dis, fpZ);
                }

                if (rbCameraPosition_Z_forward.IsChecked == true)
                {
                    cam.SetPosition(fpX, fpY, fpZ + dis);
                }

                if (rbCameraPosition_Z_backward.IsChecked == true)
                {
                    cam.SetPosition(fpX, fpY, fpZ - dis);
                }

                // After the move the clipping range is recomputed, so the brain is not cut by the
                // old near and far planes.
                _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().ResetCameraClippingRange();
                _renderControl.RenderWindow.Render();
                _renderControl.RenderWindow.GetInteractor().Render();
            }

        }
        //rbRotate
        private void rbRotate_change_Click(object sender, RoutedEventArgs e)
        {
            // Each option sets an absolute roll of 0, 90, 180 or 270 degrees instead of adding to
            // the current roll.
            vtkCamera cam = _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().GetActiveCamera();

            if (rbRotate_0.IsChecked == true)
            {
                cam.SetRoll(0);
            }
            if (rbRotate_90.IsChecked == true)
            {
                cam.SetRoll(90);
            }
            if (rbRotate_180.IsChecked == true)
            {
                cam.SetRoll(180);
            }
            if (rbRotate_270.IsChecked == true)
            {
                cam.SetRoll(270);
            }

            _renderControl.RenderWindow.GetRenderers().GetFirstRenderer().ResetCameraClippingRange();
            _renderControl.RenderWindow.Render();
            _renderControl.RenderWindow.GetInteractor().Render();
        }
    }
}
