// Stand-in for the VTK toolkit's .NET wrapper (Kitware.VTK.dll): it keeps what is set on it and
// draws nothing. Only the classes and members that BrainDescript calls are here.
using System;
using System.Globalization;
using System.IO;

namespace Kitware.VTK
{
    public class vtkSphereSource : vtkAlgorithm
    {
        double g_radius = 0.5;

        //New
        public static vtkSphereSource New()
        {
            return new vtkSphereSource();
        }

        //SetRadius
        public void SetRadius(double radius)
        {
            g_radius = radius;
        }

        //GetRadius
        public double GetRadius()
        {
            return g_radius;
        }

        //SetThetaResolution
        public void SetThetaResolution(int resolution)
        {
        }

        //SetPhiResolution
        public void SetPhiResolution(int resolution)
        {
        }
    }

    public class vtkConeSource : vtkAlgorithm
    {
        /// <summary>
        /// No points are ever added, so this output stays empty, whereas VTK's cone source fills
        /// its output with a cone when it updates.
        /// </summary>
        vtkPolyData g_output = vtkPolyData.New();

        //New
        public static vtkConeSource New()
        {
            return new vtkConeSource();
        }

        //SetResolution
        public void SetResolution(int resolution)
        {
        }

        //GetOutput
        public vtkPolyData GetOutput()
        {
            return g_output;
        }
    }

    public class vtkShrinkPolyData : vtkAlgorithm
    {
        //New
        public static vtkShrinkPolyData New()
        {
            return new vtkShrinkPolyData();
        }

        //SetShrinkFactor
        public void SetShrinkFactor(double factor)
        {
        }
    }

    public class vtkTransform
    {
        internal double[] g_translation = new double[3];

        //New
        public static vtkTransform New()
        {
            return new vtkTransform();
        }

        //Translate
        public void Translate(double x, double y, double z)
        {
            g_translation[0] += x;
            g_translation[1] += y;
            g_translation[2] += z;
        }
    }

    public class vtkTransformPolyDataFilter : vtkAlgorithm
    {
        internal vtkTransform g_transform = vtkTransform.New();

        //New
        public static vtkTransformPolyDataFilter New()
        {
            return new vtkTransformPolyDataFilter();
        }

        //SetTransform
        public void SetTransform(vtkTransform transform)
        {
            g_transform = transform;
        }
    }

    public class vtkTubeFilter : vtkAlgorithm
    {
        //New
        public static vtkTubeFilter New()
        {
            return new vtkTubeFilter();
        }

        //SetInput
        public void SetInput(vtkPolyData input)
        {
        }

        //SetNumberOfSides
        public void SetNumberOfSides(int sides)
        {
        }

        //SetRadius
        public void SetRadius(double radius)
        {
        }
    }

    public class vtkPolyDataMapper : vtkAlgorithm
    {
        //New
        public static vtkPolyDataMapper New()
        {
            return new vtkPolyDataMapper();
        }

        //SetInput
        public void SetInput(vtkPolyData input)
        {
        }

        //SetLookupTable
        public void SetLookupTable(vtkLookupTable table)
        {
        }

        //SetScalarRange
        public void SetScalarRange(double min, double max)
        {
        }
    }

    /// <summary>
    /// Reads the POINTS of a legacy VTK ASCII file. A missing file gives an empty output.
    /// </summary>
    public class vtkPolyDataReader : vtkAlgorithm
    {
        string g_fileName;

        //New
        public static vtkPolyDataReader New()
        {
            return new vtkPolyDataReader();
        }

        //SetFileName
        public void SetFileName(string fileName)
        {
            g_fileName = fileName;
        }

        //GetOutput
        public vtkPolyData GetOutput()
        {
            vtkPolyData output = vtkPolyData.New();
            if (!File.Exists(g_fileName))
                return output;

            // "POINTS n type" is followed by 3n numbers, whatever the line breaks between them.
            string[] words = File.ReadAllText(g_fileName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Only the first POINTS section is used. VTK's reader also builds the cells and the
            // point and cell data that follow, which are dropped here.
            int start = Array.IndexOf(words, "POINTS");
            if (start < 0)
                return output;

            vtkPoints points = vtkPoints.New();
            int count = int.Parse(words[start + 1]);
            for (int i = 0; i < count; i++)
            {
                int word = start + 3 + 3 * i;
                points.InsertNextPoint(double.Parse(words[word], CultureInfo.InvariantCulture),
                                       double.Parse(words[word + 1], CultureInfo.InvariantCulture),
                                       double.Parse(words[word + 2], CultureInfo.InvariantCulture));
            }
            output.SetPoints(points);
            return output;
        }
    }

    /// <summary>
    /// Holds NumberOfColors RGBA entries. Build fills a table none of whose entries was set with
    /// an even ramp over the hue, saturation, value and alpha ranges.
    /// </summary>
    public class vtkLookupTable
    {
        double[] g_table = new double[256 * 4];
        bool g_tableValueSet = false;
        double[] g_hueRange = { 0, 0.66667 };
        double[] g_saturationRange = { 1, 1 };
        double[] g_valueRange = { 1, 1 };
        double[] g_alphaRange = { 1, 1 };

        //New
        public static vtkLookupTable New()
        {
            return new vtkLookupTable();
        }

        //SetNumberOfColors
        public void SetNumberOfColors(int number)
        {
            g_table = new double[number * 4];
        }

        //SetTableValue
        public void SetTableValue(int index, double r, double g, double b, double a)
        {
            g_table[4 * index] = r;
            g_table[4 * index + 1] = g;
            g_table[4 * index + 2] = b;
            g_table[4 * index + 3] = a;
            g_tableValueSet = true;
        }

        //GetTableValue
        public double[] GetTableValue(int index)
        {
            // An index outside the table reads its nearest end.
            index = Math.Max(0, Math.Min(index, g_table.Length / 4 - 1));
            double[] rgba = new double[4];
            Array.Copy(g_table, 4 * index, rgba, 0, 4);
            return rgba;
        }

        //SetHueRange
        public void SetHueRange(double min, double max)
        {
            g_hueRange = new double[] { min, max };
        }

        //SetSaturationRange
        public void SetSaturationRange(double min, double max)
        {
            g_saturationRange = new double[] { min, max };
        }

        //SetValueRange
        public void SetValueRange(double min, double max)
        {
            g_valueRange = new double[] { min, max };
        }

        //SetAlphaRange
        public void SetAlphaRange(double min, double max)
        {
            g_alphaRange = new double[] { min, max };
        }

        //SetTableRange
        public void SetTableRange(double min, double max)
        {
        }

        //Build
        public void Build()
        {
            if (g_tableValueSet)
                return;

            // VTK keeps each entry as a byte, so its values come back in steps of 1/255, and its
            // default S-curve ramp bends red, green and blue. Here the ramp is linear and
            // unrounded.
            int count = g_table.Length / 4;
            for (int i = 0; i < count; i++)
            {
                double step = count > 1 ? (double)i / (count - 1) : 0;
                double hue = g_hueRange[0] + step * (g_hueRange[1] - g_hueRange[0]);
                double saturation = g_saturationRange[0] + step * (g_saturationRange[1] - g_saturationRange[0]);
                double value = g_valueRange[0] + step * (g_valueRange[1] - g_valueRange[0]);

                // HSV to RGB: red, green and blue are read at 5, 3 and 1 sixths around the hue circle.
                for (int c = 0; c < 3; c++)
                {
                    double k = (5 - 2 * c + hue * 6) % 6;
                    g_table[4 * i + c] = value - value * saturation * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1));
                }
                g_table[4 * i + 3] = g_alphaRange[0] + step * (g_alphaRange[1] - g_alphaRange[0]);
            }
        }
    }
}
