// Stand-in for the VTK toolkit's .NET wrapper (Kitware.VTK.dll): it keeps what is set on it and
// draws nothing. Only the classes and members that BrainDescript calls are here.

namespace Kitware.VTK
{
    public class vtkProp
    {
        int g_visibility = 1;

        //GetVisibility
        public int GetVisibility()
        {
            return g_visibility;
        }

        //SetVisibility
        public void SetVisibility(int visibility)
        {
            g_visibility = visibility;
        }

        //VisibilityOn
        public void VisibilityOn()
        {
            g_visibility = 1;
        }

        //VisibilityOff
        public void VisibilityOff()
        {
            g_visibility = 0;
        }

        //PickableOff
        public void PickableOff()
        {
        }
    }

    /// <summary>
    /// The centre and Z range come from the actor's pipeline: the sphere source's radius and the
    /// transform filters' translations, plus the actor's own position.
    /// </summary>
    public class vtkActor : vtkProp
    {
        vtkPolyDataMapper g_mapper;
        vtkProperty g_property = new vtkProperty();
        double[] g_position = new double[3];

        //New
        public static vtkActor New()
        {
            return new vtkActor();
        }

        //SetMapper
        public void SetMapper(vtkPolyDataMapper mapper)
        {
            g_mapper = mapper;
        }

        //GetProperty
        public vtkProperty GetProperty()
        {
            return g_property;
        }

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

        //GetCenter
        public double[] GetCenter()
        {
            // VTK gives the centre of the actor's bounds. Here only the actor's position and the
            // translations of transform filters upstream of the mapper are added, so the data's
            // own coordinates, rotation and scaling count for nothing. For example, position
            // (1,0,0) and one filter translated by (0,0,5) give (1,0,5).
            double[] center = GetPosition();
            for (vtkAlgorithm algorithm = g_mapper; algorithm != null; algorithm = algorithm.g_input)
            {
                vtkTransformPolyDataFilter filter = algorithm as vtkTransformPolyDataFilter;
                if (filter != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        center[i] += filter.g_transform.g_translation[i];
                    }
                }
            }
            return center;
        }

        //GetZRange
        public double[] GetZRange()
        {
            // VTK takes the Z range from the actor's bounds. Here it is the centre's z plus and
            // minus the radius of the sphere source furthest upstream, and with no sphere source
            // both ends equal that z.
            double radius = 0;
            for (vtkAlgorithm algorithm = g_mapper; algorithm != null; algorithm = algorithm.g_input)
            {
                vtkSphereSource sphere = algorithm as vtkSphereSource;
                if (sphere != null)
                {
                    radius = sphere.GetRadius();
                }
            }
            double z = GetCenter()[2];
            return new double[] { z - radius, z + radius };
        }
    }

    /// <summary>
    /// With VTK's default lighting the diffuse colour is the colour that GetColor gives.
    /// </summary>
    public class vtkProperty
    {
        double[] g_color = { 1, 1, 1 };
        double g_opacity = 1;

        //SetColor
        public void SetColor(double r, double g, double b)
        {
            g_color = new double[] { r, g, b };
        }

        //GetColor
        public double[] GetColor()
        {
            return (double[])g_color.Clone();
        }

        //SetDiffuseColor
        public void SetDiffuseColor(double r, double g, double b)
        {
            // VTK's SetDiffuseColor changes only the diffuse colour. Here it sets the same colour
            // as SetColor, which GetColor then returns.
            SetColor(r, g, b);
        }

        //SetSpecular
        public void SetSpecular(double specular)
        {
        }

        //SetSpecularPower
        public void SetSpecularPower(double specularPower)
        {
        }

        //SetOpacity
        public void SetOpacity(double opacity)
        {
            g_opacity = opacity;
        }
    }

    public class vtkActor2D : vtkProp
    {
        vtkProperty2D g_property = new vtkProperty2D();
        double[] g_position = new double[2];

        //GetProperty
        public vtkProperty2D GetProperty()
        {
            return g_property;
        }

        //SetPosition
        public void SetPosition(double x, double y)
        {
            g_position = new double[] { x, y };
        }

        //SetWidth
        public void SetWidth(double width)
        {
        }

        //SetHeight
        public void SetHeight(double height)
        {
        }
    }

    public class vtkProperty2D
    {
        double[] g_color = { 1, 1, 1 };

        //SetColor
        public void SetColor(double r, double g, double b)
        {
            g_color = new double[] { r, g, b };
        }

        //GetColor
        public double[] GetColor()
        {
            return (double[])g_color.Clone();
        }
    }

    public class vtkCaptionActor2D : vtkActor2D
    {
        double[] g_attachmentPoint = new double[3];
        vtkTextProperty g_captionTextProperty = new vtkTextProperty();

        //New
        public static vtkCaptionActor2D New()
        {
            return new vtkCaptionActor2D();
        }

        //SetCaption
        public void SetCaption(string caption)
        {
        }

        //SetAttachmentPoint
        public void SetAttachmentPoint(double x, double y, double z)
        {
            g_attachmentPoint = new double[] { x, y, z };
        }

        //GetAttachmentPoint
        public double[] GetAttachmentPoint()
        {
            return (double[])g_attachmentPoint.Clone();
        }

        //BorderOff
        public void BorderOff()
        {
        }

        //ThreeDimensionalLeaderOn
        public void ThreeDimensionalLeaderOn()
        {
        }

        //SetLeaderGlyph
        public void SetLeaderGlyph(vtkPolyData glyph)
        {
        }

        //SetMaximumLeaderGlyphSize
        public void SetMaximumLeaderGlyphSize(int size)
        {
        }

        //SetLeaderGlyphSize
        public void SetLeaderGlyphSize(double size)
        {
        }

        //SetCaptionTextProperty
        public void SetCaptionTextProperty(vtkTextProperty textProperty)
        {
            g_captionTextProperty = textProperty;
        }

        //GetCaptionTextProperty
        public vtkTextProperty GetCaptionTextProperty()
        {
            return g_captionTextProperty;
        }
    }

    public class vtkTextProperty
    {
        //SetFontSize
        public void SetFontSize(int size)
        {
        }

        //SetFontFamilyToArial
        public void SetFontFamilyToArial()
        {
        }

        //SetColor
        public void SetColor(double r, double g, double b)
        {
        }
    }

    public class vtkScalarBarActor : vtkActor2D
    {
        //New
        public static vtkScalarBarActor New()
        {
            return new vtkScalarBarActor();
        }

        //SetLookupTable
        public void SetLookupTable(vtkLookupTable table)
        {
        }

        //SetLabelFormat
        public void SetLabelFormat(string format)
        {
        }
    }

    public class vtkCubeAxesActor2D : vtkActor2D
    {
        //New
        public static vtkCubeAxesActor2D New()
        {
            return new vtkCubeAxesActor2D();
        }

        //SetCamera
        public void SetCamera(vtkCamera camera)
        {
        }

        //SetInput
        public void SetInput(vtkPolyData input)
        {
        }

        //SetFontFactor
        public void SetFontFactor(double factor)
        {
        }

        //SetLabelFormat
        public void SetLabelFormat(string format)
        {
        }

        //SetFlyMode
        public void SetFlyMode(int mode)
        {
        }

        //SetScaling
        public void SetScaling(int scaling)
        {
        }
    }
}
