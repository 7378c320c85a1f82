/*
 * Builds red preview annotation entities (rotated dimensions, labels and a few plain lines) for
 * one rack in a top, front or side section view, using rack geometry to place them and the
 * document's current dimension style for most dimensions. Generate is the only entry point: it
 * checks its input and then hands the rack to one of three private builders. Each builder makes a
 * fresh list, derives text height, a small spacing unit and an arrow size from one rack
 * measurement, and adds each dimension followed by its label. The entities are only created here;
 * none is added to the drawing database.
 */
using Solar.Core;
using Solar.Standalone.GlobalTypes.Colors;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace SolarLayout.Preview
{
    /// <summary>
    /// รับผิดชอบ “ข้อความพรีวิว” เช่น เส้นมิติในระยะต่าง ๆ พร้อมตัวอักษร
    /// </summary>
    internal class PreviewDimGenerator
    {
        /// <summary>
        /// Read by every builder except the front one to get the current dimension style
        /// (Database.Dimstyle) for its dimensions.
        /// </summary>
        private readonly Document _doc;
        /// <summary>
        /// One colour, built once from ACI red, shared by every dimension, label and line this
        /// instance makes.
        /// </summary>
        private readonly Autodesk.AutoCAD.Colors.Color _dimColor;

        /// <summary>
        /// Takes the document once, so every later Generate call reads the dimension style from
        /// this same database.
        /// </summary>
        public PreviewDimGenerator(Document doc)
        {
            if (doc == null)
                throw new ArgumentNullException("Document cannot be null");
            _doc = doc;
            _dimColor = AcadColors.FromIndex(Aci.Red);
        }

        /// <summary>
        /// สั่งสร้าง Entity “ข้อความพรีวิว” (Dim/Text) ตามประเภท plan/front/top/3D
        /// </summary>
        public List<Autodesk.AutoCAD.DatabaseServices.Entity> Generate(Rack rack, PreviewType type)
        {
            // A null rack or a rack with no Module gives an empty list, not an exception, so
            // callers can always iterate the result.
            if (rack == null || rack.Module == null)
                return new List<Autodesk.AutoCAD.DatabaseServices.Entity>();

            switch (type)
            {
                // The Left view is served by the plan builder, which draws in the YZ plane (normal
                // -X).
                case PreviewType.Left:
                    return GetPlanDimEntities(rack);
                case PreviewType.Front:
                    return GetFrontDimEntities(rack);
                case PreviewType.Top:
                    return GetTopDimEntities(rack);
                // The 3D view gets no annotations, only an empty list.
                case PreviewType.View3D:
                    return new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
                // Any other enum value throws, so a newly added PreviewType fails loudly until it
                // is given a case here.
                default:
                    throw new NotSupportedException("Not supported preview type: " + type);
            }
        }

        #region ---- Top / Plan / Front Dim ----

        /// <summary>
        /// สร้าง Dim สำหรับหน้าตัดด้านบน (Top) เช่น ระยะแผง, ระยะแผง-แผง, ระยะซ้าย/หน้า
        /// </summary>
        private List<Autodesk.AutoCAD.DatabaseServices.Entity> GetTopDimEntities(Rack rack)
        {
            var result = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();

            // All sizes scale with rack depth so the annotations keep their proportion to the
            // rack: for Depth 2000, textHeight is 500, unit is 100 and dimSize (arrow size) is
            // 250.
            double textHeight = rack.Depth / 4;
            double unit = textHeight / 5;
            double dimSize = textHeight / 2;
            double rackDepth = rack.Depth;

            // Negative horizontal offsets are clamped to 0 before they are used to place the
            // module-gap dimension.
            double leftOffset = Math.Max(rack.HorizontalOffsetModules, 0);
            // The module's extent along X depends on orientation: ModuleLength in landscape,
            // ModuleWidth otherwise.
            double moduleLon = rack.ModuleOrient == ModuleOrientation.Landscape ? rack.ModuleLength : rack.ModuleWidth;
            // Spans two modules and the gap between them. Example: landscape, ModuleLength 2000,
            // ModuleBetweenDistanceHorz 20, leftOffset 0 gives 2000 + 20 + 2000 = 4020.
            double moduleDistance = moduleLon + rack.ModuleBetweenDistanceHorz + moduleLon;

            // ระยะแผง-แผง (แนวราบ)
            var firstPoint = new Point3d(leftOffset + moduleDistance, 0, 0);
            // The dimension measures the horizontal gap itself, starting at firstPoint.X; with the
            // example above it runs from x 4020 to x 4040.
            var secondPoint = new Point3d(firstPoint.X + rack.ModuleBetweenDistanceHorz, 0, 0);
            // The dimension line sits midway along X (4030 in the example) and at 0.7 of the rack
            // depth on Y, above the measured points.
            var dimLinePoint = new Point3d((secondPoint.X + firstPoint.X) / 2, rackDepth * 0.7, 0);

            RotatedDimension horizontalGap = new RotatedDimension()
            {
                Rotation = 0,
                XLine1Point = firstPoint,
                XLine2Point = secondPoint,
                DimLinePoint = dimLinePoint,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                DimensionStyle = _doc.Database.Dimstyle,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            // After the first rebuild, arrow size and scale are assigned again and the block is
            // rebuilt a second time, so the returned entity carries dimSize arrows at scale 1; the
            // other dimensions repeat this sequence.
            horizontalGap.RecomputeDimensionBlock(true);
            horizontalGap.Dimasz = dimSize;
            horizontalGap.Dimscale = 1;
            horizontalGap.RecomputeDimensionBlock(true);
            result.Add(horizontalGap);

            // Each label is placed from its dimension-line point, shifted a third of a text height
            // left and one unit up so it sits next to the dimension text.
            DBText horizontalGapText = new DBText()
            {
                TextString = "แนวราบ",
                Height = textHeight,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                Position = dimLinePoint + new Vector3d(-(textHeight / 3), unit, 0)
            };
            result.Add(horizontalGapText);

            // ระยะแผง-แผง (แนวตั้ง)
            var verticalGapStart = new Point3d(0, 0, 0);
            // Measures ModuleBetweenDistanceVert along +Y from the origin; the 90° rotation makes
            // it a vertical dimension.
            var verticalGapEnd = new Point3d(0, rack.ModuleBetweenDistanceVert, 0);
            // The dimension line is half a rack depth to the left of the origin, and the label
            // below is shifted a further unit plus one text height left of it.
            var verticalGapDimLinePoint = new Point3d(-rackDepth * 0.5, (verticalGapStart.Y + verticalGapEnd.Y) / 2, 0);

            RotatedDimension verticalGap = new RotatedDimension()
            {
                Rotation = Math.PI / 2,
                XLine1Point = verticalGapStart,
                XLine2Point = verticalGapEnd,
                DimLinePoint = verticalGapDimLinePoint,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                DimensionStyle = _doc.Database.Dimstyle,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            verticalGap.RecomputeDimensionBlock(true);
            verticalGap.Dimasz = dimSize;
            verticalGap.Dimscale = 1;
            verticalGap.RecomputeDimensionBlock(true);
            result.Add(verticalGap);

            DBText verticalGapText = new DBText()
            {
                TextString = "ห่าง(ต.)",
                Height = textHeight,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                Position = verticalGapDimLinePoint + new Vector3d(-(unit + textHeight), -(textHeight / 2), 0)
            };
            result.Add(verticalGapText);

            // ระยะซ้าย
            var leftStartPoint = new Point3d(0, 0, 0);
            // This dimension uses HorizontalOffsetModules as given, without the clamp applied to
            // leftOffset above, so a negative offset points it toward -X.
            var leftEndPoint = new Point3d(rack.HorizontalOffsetModules, 0, 0);
            // Placed at 1.2 × depth on Y, higher than the 0.7 × depth line of the module-gap
            // dimension, so the two horizontal dimensions are drawn at different heights.
            var leftDimLinePoint = new Point3d((leftEndPoint.X + leftStartPoint.X) / 2, rackDepth * 1.2, 0);

            RotatedDimension leftDistance = new RotatedDimension()
            {
                Rotation = 0,
                XLine1Point = leftStartPoint,
                XLine2Point = leftEndPoint,
                DimLinePoint = leftDimLinePoint,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                DimensionStyle = _doc.Database.Dimstyle,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            leftDistance.RecomputeDimensionBlock(true);
            leftDistance.Dimasz = dimSize;
            leftDistance.Dimscale = 1;
            leftDistance.RecomputeDimensionBlock(true);
            result.Add(leftDistance);

            DBText leftDistText = new DBText()
            {
                TextString = "ซ้าย",
                Height = textHeight,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                Position = leftDimLinePoint + new Vector3d(-(textHeight / 3), unit, 0)
            };
            result.Add(leftDistText);

            // ระยะหน้า
            var rowStartPoint = new Point3d(0, -(rack.DepthProjectionHorz / 2), 0);
            var rowEndPoint = new Point3d(0, -(rack.DepthProjectionHorz / 2) + rack.VerticalOffsetModules, 0);
            var rowDimLinePoint = new Point3d(-rackDepth * 0.5, (rowStartPoint.Y + rowEndPoint.Y) / 2, 0);

            RotatedDimension rowDistance = new RotatedDimension()
            {
                Rotation = Math.PI / 2,
                XLine1Point = rowStartPoint,
                XLine2Point = rowEndPoint,
                DimLinePoint = rowDimLinePoint,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                DimensionStyle = _doc.Database.Dimstyle,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            rowDistance.RecomputeDimensionBlock(true);
            rowDistance.Dimasz = dimSize;
            rowDistance.Dimscale = 1;
            rowDistance.RecomputeDimensionBlock(true);
            result.Add(rowDistance);

            DBText rowDistText = new DBText()
            {
                TextString = "หน้า",
                Height = textHeight,
                Normal = new Vector3d(0, 0, 1),
                Color = _dimColor,
                Position = rowDimLinePoint + new Vector3d(-(unit + textHeight), -(textHeight / 2), 0)
            };
            result.Add(rowDistText);

            // ถ้า อีส-เวส ให้ย้าย Dim ครึ่งหนึ่งของความลึก
            if (rack.IsEastWest)
            {
                Vector3d adjust = new Vector3d(0, rack.DepthProjectionHorz / 2, 0);
                foreach (var e in result)
                {
                    e.Translate(adjust);
                }
            }

            // The list holds four dimensions, each followed by its label.
            return result;
        }

        /// <summary>
        /// สร้าง Dim สำหรับหน้าตัดทาง Front (ระยะ ML) รวมถึงแกนหมุนกรณี SingleAxisTracker
        /// </summary>
        private List<Autodesk.AutoCAD.DatabaseServices.Entity> GetFrontDimEntities(Rack rack)
        {
            var result = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();

            // Front-view sizes scale with rack length instead of depth: Length 8000 gives
            // textHeight 1000, unit 200, dimSize 500.
            double textHeight = rack.Length / 8;
            double unit = textHeight / 5;
            double dimSize = textHeight / 2;

            // ถ้า Single Axis และ AxisTilt > 0
            if (rack.IsSingleAxisTracker && rack.AxisTilt > 0)
            {
                // AxisTilt is in degrees and is turned into radians before Tan. Example: tilt 5°,
                // Length 10000 gives tan(0.0873) × 10000 ≈ 875.
                double axisRise = Math.Tan(rack.AxisTilt / 180 * Math.PI) * rack.Length;
                // The axis height is the top-side height minus that rise, clamped at 0;
                // HeightTopSide 2500 with a rise of 875 gives about 1625.
                double axisHeight = Math.Max(rack.HeightTopSide - axisRise, 0);

                // The axis line runs at that height from the middle of the rack length to its end
                // (x from Length/2 to Length), in the y = 0 plane.
                var axisStart = new Point3d(rack.Length / 2, 0, axisHeight);
                var axisEnd = new Point3d(axisStart.X + rack.Length / 2, 0, axisHeight);

                var axisLine = new Line(axisStart, axisEnd) { Color = _dimColor };
                result.Add(axisLine);

                // A normal of -Y places the label in the XZ plane, the same plane as the front
                // dimensions; it starts one text height left of the axis end and one unit above
                // it.
                DBText axisText = new DBText()
                {
                    TextString = "แกนหมุน",
                    Height = textHeight,
                    Normal = new Vector3d(0, -1, 0),
                    Color = _dimColor,
                    Position = axisEnd + new Vector3d(-textHeight, 0, unit)
                };
                result.Add(axisText);
            }

            // ระยะห่างระหว่างเสา
            var pileBetweenStart = new Point3d(rack.PilesDistanceToEdges, 0, 0);
            var pileBetweenEnd = new Point3d(pileBetweenStart.X + rack.PilesBetweenDistance, 0, 0);
            // The dimension line is dropped below ground level by HeightBottomSide on Z.
            var pileBetweenDimLinePoint = new Point3d((pileBetweenStart.X + pileBetweenEnd.X) / 2, 0, -rack.HeightBottomSide);

            // No DimensionStyle is assigned here, unlike the top and plan dimensions.
            RotatedDimension pileBetweenDistance = new RotatedDimension()
            {
                Rotation = 0,
                XLine1Point = pileBetweenStart,
                XLine2Point = pileBetweenEnd,
                DimLinePoint = pileBetweenDimLinePoint,
                Normal = new Vector3d(0, -1, 0),
                Color = _dimColor,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            pileBetweenDistance.RecomputeDimensionBlock(true);
            pileBetweenDistance.Dimasz = dimSize;
            pileBetweenDistance.Dimscale = 1;
            pileBetweenDistance.RecomputeDimensionBlock(true);
            result.Add(pileBetweenDistance);

            DBText pileBetweenText = new DBText()
            {
                TextString = "ML.",
                Height = textHeight,
                Normal = new Vector3d(0, -1, 0),
                Color = _dimColor,
                Position = pileBetweenDimLinePoint + new Vector3d(-(textHeight / 3), 0, -(unit + textHeight))
            };
            result.Add(pileBetweenText);

            // The list holds the axis line and its label only in the tilted-tracker case, plus the
            // pile dimension and its label every time.
            return result;
        }

        /// <summary>
        /// สร้าง Dim สำหรับหน้าตัด Plan (ความสูงใต้แผง, กว้าง, ระยะเสา ฯลฯ)
        /// </summary>
        private List<Autodesk.AutoCAD.DatabaseServices.Entity> GetPlanDimEntities(Rack rack)
        {
            var result = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
            // Returns an empty list when the rack has no module.
            if (rack.Module == null)
                return new List<Autodesk.AutoCAD.DatabaseServices.Entity>();

            // Plan sizes use a smaller ratio than the top view: Depth 2000 gives textHeight 200,
            // unit 40, dimSize 100.
            double textHeight = rack.Depth / 10;
            double unit = textHeight / 5;
            double depthProjection = rack.DepthProjectionHorz;
            double dimSize = textHeight / 2;

            // แกนหมุน
            if (rack.IsSingleAxisTracker)
            {
                // Depth projection drives every Y coordinate below: the rack spans y from
                // -depthProjection/2 (front) to +depthProjection/2 (back).
                var axisStart = new Point3d(0, -(depthProjection / 2), rack.HeightBottomSide);
                var axisEnd = new Point3d(0, 0, rack.HeightBottomSide);
                var axisLine = new Line(axisStart, axisEnd) { Color = _dimColor };
                result.Add(axisLine);

                DBText axisText = new DBText()
                {
                    TextString = "แกนหมุน",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = axisEnd + new Vector3d(0, -textHeight / 2, unit)
                };
                result.Add(axisText);
            }

            // ระยะสูงใต้แผง
            if (!rack.IsSingleAxisTracker)
            {
                // Measures HeightBottomSide vertically on Z at the front edge, in the YZ plane
                // (normal -X).
                var underPanelHeightStart = new Point3d(0, -(depthProjection / 2), 0);
                var underPanelHeightEnd = new Point3d(0, -(depthProjection / 2), rack.HeightBottomSide);
                // The dimension line is pushed to 0.7 × depthProjection in front of the origin,
                // further out than the front edge at 0.5 ×, so it clears the geometry.
                var underPanelHeightDimLinePoint = new Point3d(0, -(depthProjection * 0.7), rack.HeightBottomSide / 2);

                RotatedDimension underPanelHeightDistance = new RotatedDimension()
                {
                    Rotation = Math.PI / 2,
                    XLine1Point = underPanelHeightStart,
                    XLine2Point = underPanelHeightEnd,
                    DimLinePoint = underPanelHeightDimLinePoint,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    DimensionStyle = _doc.Database.Dimstyle,
                    Dimasz = dimSize,
                    Dimscale = 1,
                    DimensionText = "<>"
                };
                underPanelHeightDistance.RecomputeDimensionBlock(true);
                underPanelHeightDistance.Dimasz = dimSize;
                underPanelHeightDistance.Dimscale = 1;
                underPanelHeightDistance.RecomputeDimensionBlock(true);
                result.Add(underPanelHeightDistance);

                DBText underPanelHeightText = new DBText()
                {
                    TextString = "ความสูงใต้แผง",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = underPanelHeightDimLinePoint + new Vector3d(0, -unit, -(textHeight / 2))
                };
                result.Add(underPanelHeightText);
            }

            // ระยะ Module แนวกว้าง
            if (rack.IsEastWest)
            {
                var moduleWidthStart = new Point3d(0, depthProjection / 2 - rack.VerticalOffsetModules, rack.HeightTopSide);
                var moduleWidthEnd = new Point3d(0, depthProjection / 2 + rack.VerticalOffsetModules, rack.HeightTopSide);
                // The dimension line is set 20% higher than the top side, and its label is raised
                // a further unit plus one text height.
                var moduleWidthDimLinePoint = new Point3d(0, (moduleWidthStart.Y + moduleWidthEnd.Y) / 2, rack.HeightTopSide * 1.2);

                RotatedDimension moduleWidthDistance = new RotatedDimension()
                {
                    XLine1Point = moduleWidthStart,
                    XLine2Point = moduleWidthEnd,
                    DimLinePoint = moduleWidthDimLinePoint,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Dimasz = dimSize,
                    Dimscale = 1,
                    DimensionStyle = _doc.Database.Dimstyle,
                    DimensionText = "<>"
                };
                moduleWidthDistance.RecomputeDimensionBlock(true);
                moduleWidthDistance.Dimasz = dimSize;
                moduleWidthDistance.Dimscale = 1;
                moduleWidthDistance.RecomputeDimensionBlock(true);
                result.Add(moduleWidthDistance);

                DBText moduleWidthText = new DBText()
                {
                    TextString = "กว้าง",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = moduleWidthDimLinePoint + new Vector3d(0, unit / 2, unit + textHeight)
                };
                result.Add(moduleWidthText);
            }

            // ระยะห่างภายในแนวกว้าง (topSideHeight)
            var topSideHeightStart = new Point3d(0, depthProjection / 2, 0);
            var topSideHeightEnd = new Point3d(0, depthProjection / 2, rack.HeightTopSide);
            // The dimension line sits at 0.6 × depthProjection behind the origin, beyond the back
            // edge at 0.5 ×.
            var topSideHeightDimLinePoint = new Point3d(0, depthProjection * 0.6, rack.HeightTopSide / 2);

            RotatedDimension topSideHeight = new RotatedDimension()
            {
                Rotation = Math.PI / 2,
                XLine1Point = topSideHeightStart,
                XLine2Point = topSideHeightEnd,
                DimLinePoint = topSideHeightDimLinePoint,
                Normal = new Vector3d(-1, 0, 0),
                Color = _dimColor,
                DimensionStyle = _doc.Database.Dimstyle,
                Dimasz = dimSize,
                Dimscale = 1,
                DimensionText = "<>"
            };
            topSideHeight.RecomputeDimensionBlock(true);
            topSideHeight.Dimasz = dimSize;
            topSideHeight.Dimscale = 1;
            topSideHeight.RecomputeDimensionBlock(true);
            result.Add(topSideHeight);

            DBText topSideHeightText = new DBText()
            {
                TextString = "ห่างภายในแนว",
                Height = textHeight,
                Normal = new Vector3d(-1, 0, 0),
                Color = _dimColor,
                Position = topSideHeightDimLinePoint + new Vector3d(0, unit + textHeight, -(textHeight / 2))
            };
            result.Add(topSideHeightText);

            // ระยะห่างเสา
            double pileDimLineDrop = rack.HeightTopSide * 0.3;
            if (!rack.IsSingleAxisTracker)
            {
                // The top pile gap runs from the back edge toward the front by PilesTopDistance.
                var pilesTopGapStart = new Point3d(0, depthProjection / 2, 0);
                var pilesTopGapEnd = new Point3d(0, depthProjection / 2 - rack.PilesTopDistance, 0);
                var pilesTopGapDimLinePoint = new Point3d(0, (pilesTopGapStart.Y + pilesTopGapEnd.Y) / 2, -pileDimLineDrop);

                RotatedDimension pilesTopGap = new RotatedDimension()
                {
                    XLine1Point = pilesTopGapStart,
                    XLine2Point = pilesTopGapEnd,
                    DimLinePoint = pilesTopGapDimLinePoint,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Dimasz = dimSize,
                    Dimscale = 1,
                    DimensionStyle = _doc.Database.Dimstyle,
                    DimensionText = "<>"
                };
                pilesTopGap.RecomputeDimensionBlock(true);
                pilesTopGap.Dimasz = dimSize;
                pilesTopGap.Dimscale = 1;
                pilesTopGap.RecomputeDimensionBlock(true);
                result.Add(pilesTopGap);

                DBText pilesTopGapText = new DBText()
                {
                    TextString = "หว่างกลาง",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = pilesTopGapDimLinePoint + new Vector3d(0, unit / 2, -(unit + textHeight))
                };
                result.Add(pilesTopGapText);
            }

            if (!rack.IsSingleAxisTracker)
            {
                // The middle gap starts where the top gap ends and continues toward the front by
                // PilesMiddleDistance. Example: depthProjection 4000, top 1000, middle 2000 gives
                // y 2000→1000, then 1000→-1000.
                var pilesMiddleGapStart = new Point3d(0, depthProjection / 2 - rack.PilesTopDistance, 0);
                var pilesMiddleGapEnd = new Point3d(0,
                    depthProjection / 2 - rack.PilesTopDistance - rack.PilesMiddleDistance, 0);
                var pilesMiddleGapDimLinePoint = new Point3d(0,
                    (pilesMiddleGapStart.Y + pilesMiddleGapEnd.Y) / 2, -pileDimLineDrop);

                RotatedDimension pilesMiddleGap = new RotatedDimension()
                {
                    XLine1Point = pilesMiddleGapStart,
                    XLine2Point = pilesMiddleGapEnd,
                    DimLinePoint = pilesMiddleGapDimLinePoint,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Dimasz = dimSize,
                    Dimscale = 1,
                    DimensionStyle = _doc.Database.Dimstyle,
                    DimensionText = "<>"
                };
                pilesMiddleGap.RecomputeDimensionBlock(true);
                pilesMiddleGap.Dimasz = dimSize;
                pilesMiddleGap.Dimscale = 1;
                pilesMiddleGap.RecomputeDimensionBlock(true);
                result.Add(pilesMiddleGap);

                DBText pilesMiddleGapText = new DBText()
                {
                    TextString = "ด้านล่าง",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = pilesMiddleGapDimLinePoint + new Vector3d(0, unit / 2, -(unit + textHeight))
                };
                result.Add(pilesMiddleGapText);
            }

            if (!rack.IsSingleAxisTracker)
            {
                // The front gap is measured from the front edge back toward the middle by
                // PilesBottomDistance, rather than continuing the chain from the back.
                var pilesBottomGapStart = new Point3d(0, -(depthProjection / 2), 0);
                var pilesBottomGapEnd = new Point3d(0, -(depthProjection / 2) + rack.PilesBottomDistance, 0);
                var pilesBottomGapDimLinePoint = new Point3d(0, (pilesBottomGapStart.Y + pilesBottomGapEnd.Y) / 2,
                    -pileDimLineDrop);

                RotatedDimension pilesBottomGap = new RotatedDimension()
                {
                    XLine1Point = pilesBottomGapStart,
                    XLine2Point = pilesBottomGapEnd,
                    DimLinePoint = pilesBottomGapDimLinePoint,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Dimasz = dimSize,
                    Dimscale = 1,
                    DimensionStyle = _doc.Database.Dimstyle,
                    DimensionText = "<>"
                };
                pilesBottomGap.RecomputeDimensionBlock(true);
                pilesBottomGap.Dimasz = dimSize;
                pilesBottomGap.Dimscale = 1;
                pilesBottomGap.RecomputeDimensionBlock(true);
                result.Add(pilesBottomGap);

                DBText pilesBottomGapText = new DBText()
                {
                    TextString = "หว่างหน้า",
                    Height = textHeight,
                    Normal = new Vector3d(-1, 0, 0),
                    Color = _dimColor,
                    Position = pilesBottomGapDimLinePoint + new Vector3d(0, unit / 2, -(unit + textHeight))
                };
                result.Add(pilesBottomGapText);
            }

            // ถ้า อีส-เวส ให้ย้าย Dim
            if (rack.IsEastWest)
            {
                Vector3d adjust = new Vector3d(0, -(rack.DepthProjectionHorz / 2), 0);
                foreach (var e in result)
                {
                    e.Translate(adjust);
                }
            }

            // A tracker gets the axis line, the top-side height and their labels, plus the width
            // dimension if it is east-west; other racks get the under-panel height, top-side
            // height and three pile gaps, plus the width if east-west.
            return result;
        }

        #endregion
    }
}
