// Stand-in for the VTK toolkit's .NET wrapper (Kitware.VTK.dll): it keeps what is set on it and
// draws nothing. Only the classes and members that BrainDescript calls are here.
using System;
using System.Windows.Forms;

namespace Kitware.VTK
{
    /// <summary>
    /// A WinForms control whose render window has one renderer and one interactor from the start.
    /// </summary>
    public class RenderWindowControl : UserControl
    {
        vtkRenderWindow g_renderWindow = new vtkRenderWindow();

        //RenderWindow
        public vtkRenderWindow RenderWindow
        {
            get { return g_renderWindow; }
        }
    }

    public class vtkRenderWindow
    {
        vtkRendererCollection g_renderers = new vtkRendererCollection();
        vtkRenderWindowInteractor g_interactor = new vtkRenderWindowInteractor();

        //GetRenderers
        public vtkRendererCollection GetRenderers()
        {
            return g_renderers;
        }

        //GetInteractor
        public vtkRenderWindowInteractor GetInteractor()
        {
            return g_interactor;
        }

        //Render
        public void Render()
        {
        }

        //OffScreenRenderingOn
        public void OffScreenRenderingOn()
        {
        }

        //OffScreenRenderingOff
        public void OffScreenRenderingOff()
        {
        }
    }

    public class vtkRendererCollection
    {
        vtkRenderer g_renderer = new vtkRenderer();

        //GetFirstRenderer
        public vtkRenderer GetFirstRenderer()
        {
            return g_renderer;
        }
    }

    /// <summary>
    /// Its events are declared for the handlers to attach to; with no window, none is raised.
    /// </summary>
    public class vtkRenderWindowInteractor
    {
#pragma warning disable 67
        public event Action<vtkObject, vtkObjectEventArgs> LeftButtonPressEvt;
        public event Action<vtkObject, vtkObjectEventArgs> EndInteractionEvt;
        public event Action<vtkObject, vtkObjectEventArgs> MouseMoveEvt;
#pragma warning restore 67

        //Render
        public void Render()
        {
        }

        //SetPicker
        public void SetPicker(vtkAbstractPicker picker)
        {
        }

        //GetEventPosition
        public int[] GetEventPosition()
        {
            return new int[2];
        }
    }

    public class vtkRenderer
    {
        vtkCamera g_camera = new vtkCamera();
        double[] g_background = new double[3];

        //AddActor
        public void AddActor(vtkProp prop)
        {
        }

        //AddActor2D
        public void AddActor2D(vtkProp prop)
        {
        }

        //RemoveActor
        public void RemoveActor(vtkProp prop)
        {
        }

        //RemoveActor2D
        public void RemoveActor2D(vtkProp prop)
        {
        }

        //RemoveAllViewProps
        public void RemoveAllViewProps()
        {
        }

        //ResetCamera
        public void ResetCamera()
        {
        }

        //ResetCameraClippingRange
        public void ResetCameraClippingRange()
        {
        }

        //GetActiveCamera
        public vtkCamera GetActiveCamera()
        {
            return g_camera;
        }

        //SetBackground
        public void SetBackground(double r, double g, double b)
        {
            g_background = new double[] { r, g, b };
        }

        //GetBackground
        public double[] GetBackground()
        {
            return (double[])g_background.Clone();
        }
    }

    public class vtkCamera
    {
        double[] g_position = { 0, 0, 1 };
        double[] g_focalPoint = { 0, 0, 0 };
        double g_roll = 0;

        //SetPosition
        public void SetPosition(double x, double y, double z)
        {
            g_position = new double[] { x, y, z };
        }

        //GetPosition
        public double[] GetPosition()
        {
            return (double[])g_position.Clone();
        }

        //SetFocalPoint
        public void SetFocalPoint(double x, double y, double z)
        {
            g_focalPoint = new double[] { x, y, z };
        }

        //GetFocalPoint
        public double[] GetFocalPoint()
        {
            return (double[])g_focalPoint.Clone();
        }

        //SetRoll
        public void SetRoll(double roll)
        {
            g_roll = roll;
        }

        //GetRoll
        public double GetRoll()
        {
            return g_roll;
        }
    }

    public class vtkAbstractPicker
    {
    }

    /// <summary>
    /// With nothing drawn, a pick hits nothing.
    /// </summary>
    public class vtkCellPicker : vtkAbstractPicker
    {
        //New
        public static vtkCellPicker New()
        {
            return new vtkCellPicker();
        }

        //Pick
        public void Pick(int x, int y, double z, vtkRenderer renderer)
        {
        }

        //GetViewProp
        public vtkProp GetViewProp()
        {
            return null;
        }

        //GetPickPosition
        public double[] GetPickPosition()
        {
            return new double[3];
        }
    }

    public class vtkRenderLargeImage : vtkAlgorithm
    {
        //New
        public static vtkRenderLargeImage New()
        {
            return new vtkRenderLargeImage();
        }

        //SetInput
        public void SetInput(vtkRenderer renderer)
        {
        }

        //SetMagnification
        public void SetMagnification(int magnification)
        {
        }
    }

    /// <summary>
    /// Writes no file: with nothing drawn there is no image to write.
    /// </summary>
    public class vtkBMPWriter : vtkAlgorithm
    {
        //New
        public static vtkBMPWriter New()
        {
            return new vtkBMPWriter();
        }

        //SetFileName
        public void SetFileName(string fileName)
        {
        }

        //Write
        public void Write()
        {
        }
    }
}
