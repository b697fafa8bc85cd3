// Stand-in for the VTK toolkit's .NET wrapper (Kitware.VTK.dll): it keeps what is set on it and
// draws nothing. Only the classes and members that BrainDescript calls are here.
using System;
using System.Collections.Generic;

namespace Kitware.VTK
{
    public class vtkObject
    {
        //Modified
        public void Modified()
        {
        }
    }

    public class vtkObjectEventArgs
    {
    }

    /// <summary>
    /// Names the algorithm whose output it is, so a pipeline can be followed upstream.
    /// </summary>
    public class vtkAlgorithmOutput
    {
        internal vtkAlgorithm g_producer;
    }

    public class vtkAlgorithm : vtkObject
    {
        internal vtkAlgorithm g_input;

        //GetOutputPort
        public vtkAlgorithmOutput GetOutputPort()
        {
            vtkAlgorithmOutput port = new vtkAlgorithmOutput();
            port.g_producer = this;
            return port;
        }

        //SetInputConnection
        public void SetInputConnection(vtkAlgorithmOutput input)
        {
            g_input = input.g_producer;
        }
    }

    public class vtkPolyData
    {
        vtkPoints g_points = vtkPoints.New();
        vtkPointData g_pointData = new vtkPointData();

        //New
        public static vtkPolyData New()
        {
            return new vtkPolyData();
        }

        //Update
        public void Update()
        {
        }

        //GetNumberOfPoints
        public int GetNumberOfPoints()
        {
            return g_points.g_points.Count;
        }

        //GetPoint
        public double[] GetPoint(int id)
        {
            return (double[])g_points.g_points[id].Clone();
        }

        //GetPointData
        public vtkPointData GetPointData()
        {
            return g_pointData;
        }

        //SetPoints
        public void SetPoints(vtkPoints points)
        {
            g_points = points;
        }

        //SetLines
        public void SetLines(vtkCellArray lines)
        {
        }
    }

    public class vtkPointData
    {
        //SetScalars
        public void SetScalars(vtkDoubleArray scalars)
        {
        }
    }

    public class vtkPoints
    {
        internal List<double[]> g_points = new List<double[]>();

        //New
        public static vtkPoints New()
        {
            return new vtkPoints();
        }

        //InsertNextPoint
        public void InsertNextPoint(double x, double y, double z)
        {
            g_points.Add(new double[] { x, y, z });
        }

        //InsertPoint
        public void InsertPoint(int id, double x, double y, double z)
        {
            while (g_points.Count <= id)
            {
                g_points.Add(new double[3]);
            }
            g_points[id] = new double[] { x, y, z };
        }
    }

    public class vtkCellArray
    {
        //New
        public static vtkCellArray New()
        {
            return new vtkCellArray();
        }

        //InsertNextCell
        public void InsertNextCell(int npts)
        {
        }

        //InsertNextCell
        public void InsertNextCell(int npts, IntPtr pts)
        {
        }

        //InsertCellPoint
        public void InsertCellPoint(int id)
        {
        }
    }

    public class vtkDoubleArray
    {
        //New
        public static vtkDoubleArray New()
        {
            return new vtkDoubleArray();
        }

        //InsertValue
        public void InsertValue(int id, double value)
        {
        }
    }
}
