using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;
using RenmeNia.Windows.Controls.TreeGrid.Converter;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
    public class TreeGridDefaultDropControl : Adorner, ITreeGridDropControl
    {
        #region ITreeGridDropControl implement/override

        public virtual TreeGridDropTarget DropTarget { get { return _DropTarget; } }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public virtual void On()
        {
            oOn();
        }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public virtual void Off()
        {
            oOff();
        }

        #endregion

        private TreeGridDropTarget _DropTarget;

        //Brush
        private readonly Brush _asChildBrush = Brushes.LightYellow;
        private readonly Brush _asChildVerticalBrush = Brushes.LightSteelBlue;
        private readonly Brush _notAsChildBrush = Brushes.LightYellow;

        private readonly Brush _borderBrush = Brushes.White;
        private readonly Brush _parentBrush  = new SolidColorBrush(Colors.Teal) {Opacity = 0.3};
        private readonly Brush _backgroundBrush = Brushes.White;

        private readonly VisualCollection _visualChildren;
        private AdornerLayer _adornerLayer;

        //controls
        private readonly Border _uxVert;
        private readonly Border _uxBackground;

        //var
        private bool _poolsFilled;
        private const double AS_CHILD_LEFT_MARGIN = 10;
        private readonly List<DependencyObject> _bindings = new List<DependencyObject>();
        private List<ITreeGridNode> _visNodes;
        private readonly List<TreeGridDropVirtualRow> _rows = new List<TreeGridDropVirtualRow>();

        private ITreeGridDropCreateNodeHandler _createNodeHandler;
        private IDataObject _dropData;
        private DragEventArgs _lastEventArgs;
        private readonly ITreeGridNode _mouseOverNode;
        private readonly ITreeGrid _treeGrid;
        private Point? _vertRefPoint;

        public TreeGridDefaultDropControl(ITreeGrid treeGrid, ITreeGridNode mouseOverNode, FrameworkElement scrollContent, TreeGridDropTarget dropTarget) : base(scrollContent)
        {
            _treeGrid = treeGrid;
            _mouseOverNode = mouseOverNode;
            _DropTarget = dropTarget;

            _visualChildren = new VisualCollection(this);
            _createNodeHandler = new TreeGridDropCreateNodeNullHandler();

            IsHitTestVisible = false;

            _uxVert = new Border()
            {
                BorderBrush = _borderBrush,
                BorderThickness = new Thickness(1),
            };

            _uxBackground = new Border()
            {
                Background = _backgroundBrush,
            };

            ClipToBounds = true;
        }

        protected override Visual GetVisualChild(int index) { return _visualChildren[index]; }
        protected override int VisualChildrenCount { get { return _visualChildren.Count; } }

        private ITreeGridNode Node { get { return _mouseOverNode; } }
        public bool IgnoreIsSorted { get; set; }

        private bool HandleViewAsTree { get { return Controls.TreeGrid.TreeGrid.HandleViewStyleAsTree(TreeGrid); } }

        #region ITreeGridDropControl Members

        //override ITreeGridDropControl
        ITreeGridDropCreateNodeHandler ITreeGridDropControl.CreateNodeHandler
        {
            get { return _createNodeHandler; }
            set
            {
                if (value == null)
                {
                    _createNodeHandler = new TreeGridDropCreateNodeNullHandler();
                    return;
                }
                _createNodeHandler = value;
            }
        }

        FrameworkElement ITreeGridDropControl.Control { get { return this; } }
        IDataObject ITreeGridDropControl.DropData { get { return _dropData; } }
        DragEventArgs ITreeGridDropControl.LastEventArgs { get { return _lastEventArgs; } }
        ITreeGridNode ITreeGridDropControl.MouseOverNode { get { return _mouseOverNode; } }
        public ITreeGrid TreeGrid { get { return _treeGrid; } }

        #endregion

        #region Innovator(NodeType.Override)

        private void oOn()
        {
            if (_adornerLayer == null)
            {
                _adornerLayer = AdornerLayer.GetAdornerLayer(AdornedElement);
                _adornerLayer.Add(this);
            }
        }

        private void oOff()
        {
            _visualChildren.Clear();
            _poolsFilled = false;
            _visNodes = null;

            foreach (var b in _bindings)
            {
                BindingOperations.ClearAllBindings(b);
            }
            _bindings.Clear();

            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
                _adornerLayer = null;
            }
        }

        #endregion

        #region HandleDrag

        public void HandleDrag(DragEventArgs e, Point? vertRefPoint)
        {
            if (e.Effects == DragDropEffects.None)
            {
                _visualChildren.Clear();
                _poolsFilled = false;
                return;
            }

            if (!_poolsFilled || _lastEventArgs == null || _lastEventArgs.Effects != e.Effects)
            {
                _vertRefPoint = vertRefPoint;

                //Clear Visuals
                _visualChildren.Clear();

                //set color
                var asChildBrush = _notAsChildBrush;
                var asChildVertBrush = _notAsChildBrush;
                //if drop is AsChild and drag over a already shown row -> set color
                if (DropTarget is TreeGridDropTargetAsChild)
                {
                    if (TreeGrid.GetRowContainer(Node, false) != null)
                    {
                        asChildBrush = _asChildBrush;
                        asChildVertBrush = _asChildVerticalBrush;
                    }
                    else
                    {
                        if (!_vertRefPoint.HasValue)
                        {
                            _vertRefPoint = new Point(5, 0);
                        }
                    }
                }
                _uxVert.Background = asChildVertBrush;
                _poolsFilled = true;

                _lastEventArgs = e;
                _dropData = e.Data;

                //virtual
                _visNodes = TreeGrid.GetVisibleNodes(true, true);
                if (DropTarget is TreeGridDropTargetNewNode)
                {
                    var shownNodes = TreeGrid.ShownNodes; //include outside

                    // NullHandler - if true, node's data of all outside-handler-created rows are not null
                    var nodeCreation = true;
                    var movingTargetRows = TreeGridDropVirtualRow.CreateList(_visNodes); // visible rows

                    var outsideRowsDict = new Dictionary<ITreeGridNode, TreeGridDropVirtualRow>();
                    foreach (var r in movingTargetRows)
                    {
                        outsideRowsDict[r.Node] = r;
                    }

                    // if drop row is visible row then add to matchingTargetRows
                    var outsideRow = TreeGridDropVirtualRow.Find(movingTargetRows, Node);

                    // outside rows among new rows for finding new path
                    var outsideRowsDict2 = new Dictionary<ITreeGridNode, TreeGridDropVirtualRow>();

                    List<TreeGridDropVirtualRow> newNodes;
                    // dropRow is on the visible row -> there already implement MovingTargetRow via CreateList(IEnumerable<ITreeGridNode> source)
                    // dropRow not on the visible row
                    newNodes = _createNodeHandler.CreateRows(this);
                    if (newNodes == null || newNodes.Count == 0)
                    {
                        //set default: one outside node
                        var node = TreeGridNode.CreateOutsideNode(GetDefaultRoot(), GetDefaultParent());
                        newNodes = new List<TreeGridDropVirtualRow> { new TreeGridDropVirtualRow(node) };
                        nodeCreation = false;
                    }
                    else
                    {
                        var newNodesHs = new HashSet<ITreeGridNode>();
                        foreach (var newNode in newNodes)
                        {
                            if (newNode.Node != null)
                            {
                                var currNode = newNode.Node;
                                newNode.Node = currNode.CreateOutsideClone(); //all nodes to outside

                                TreeGridDropVirtualRow r;
                                outsideRowsDict.TryGetValue(currNode, out r);
                                if (r != null || newNodesHs.Contains(currNode))
                                {
                                    if (r != null && newNode.IsMovingTargetRow)
                                    {
                                        //outside node is MovingTargetRow, then visible row attach the outside row to its children
                                        r.MovingTargetRow = newNode;
                                        outsideRowsDict2[r.Node] = r;
                                    }
                                }
                                newNodesHs.Add(newNode.Node);

                                if (newNode.Node.Data == null)
                                {
                                    nodeCreation = false;
                                }
                            }
                            else
                            {
                                //if newNode.Node == null
                                nodeCreation = false;
                                newNode.Node = TreeGridNode.CreateOutsideNode(GetDefaultRoot(), GetDefaultParent());
                            }
                        }
                    }
                    //dict
                    var newNodesDict = new Dictionary<ITreeGridNode, TreeGridDropVirtualRow>();
                    foreach (var newNode in newNodes)
                    {
                        newNodesDict[newNode.Node] = newNode;
                    }

                    //find moving row and put old node first
                    var toMoveRows = new List<TreeGridDropVirtualRow>();

                    var newVirtRows = new VirtualRows();
                    newVirtRows.AddRange(movingTargetRows);

                    var sorted = false;
                    //add and sort newNodes into visibleNodes                          
                    if (TreeGrid.IsSorted && nodeCreation && !IgnoreIsSorted)
                    {
                        newVirtRows.AddRange(newNodes);
                        try
                        {
                            newVirtRows.Sort(TreeGrid);
                            sorted = true;
                        } catch
                        {
                            nodeCreation = false;
                            newVirtRows.RemoveRange(newNodes);
                        }
                    }
                    if (!sorted)
                    {
                        if (TreeGrid.IsSorted && TreeGrid.SortMode == ITreeGridSortMode.Table && !nodeCreation && !IgnoreIsSorted)
                        {
                            //sort new nodes by table
                            var where = newVirtRows.Count;
                            if (outsideRow != null)
                            {
                                where = newVirtRows.IndexOf(outsideRow);
                            }
                            if (where < 0 || where >= newVirtRows.Count)
                            {
                                newVirtRows.AddRange(newNodes);
                            }
                            else
                            {
                                newVirtRows.InsertRange(where, newNodes);
                            }
                        }
                        else if (outsideRow == null)
                        {
                            newVirtRows.AddRange(newNodes);
                        }
                        else
                        {
                            var where = -1;
                            var outsideRowIdx = newVirtRows.IndexOf(outsideRow);
                            if (DropTarget is TreeGridDropTargetAsChild)
                            {
                                var unfilteredChildren = outsideRow.Node.UnfilteredChildren;
                                var k = outsideRow.Node.UnfilteredChildren.Count;
                                if (DropTarget is TreeGridDropTargetAsChildAt)
                                {
                                    k = ((TreeGridDropTargetAsChildAt)DropTarget).Index;
                                }
                                if (k < 0)
                                {
                                    where = outsideRowIdx + 1;
                                }
                                else if (k < unfilteredChildren.Count)
                                {
                                    where = newVirtRows.IndexOf(unfilteredChildren[k]);
                                }
                                if (where < 0)
                                {
                                    where = SearchSameOrHigherLayer(newVirtRows, outsideRowIdx, shownNodes, toMoveRows, outsideRowsDict2);
                                }
                            }
                            else if (DropTarget is TreeGridDropTargetBeneath)
                            {
                                where = SearchSameOrHigherLayer(newVirtRows, outsideRowIdx, shownNodes, toMoveRows, outsideRowsDict2);
                            }
                            else if (DropTarget is TreeGridDropTargetAbove)
                            {
                                where = outsideRowIdx;
                            }
                            if (where < 0)
                            {
                                where = outsideRowIdx + 1;
                            }

                            if (where >= newVirtRows.Count)
                            {
                                newVirtRows.AddRange(newNodes);
                            }
                            else
                            {
                                newVirtRows.InsertRange(where, newNodes);
                            }
                        }
                    }

                    _visualChildren.Add(_uxBackground);
                    //refered by newNodes
                    // refer Visible Rows
                    var visRefCellsDict = new Dictionary<TreeGridColumn, FrameworkElement>();
                    if (_visNodes.Count > 0)
                    {
                        var node = _visNodes[0];
                        foreach (var column in TreeGrid.Columns)
                        {
                            if (column.Visibility == Visibility.Visible)
                            {
                                visRefCellsDict[column] = TreeGrid.GetCellContainer(node, column, false);
                            }
                        }
                    }

                    var newNodeList = new List<TreeGridDropVirtualRow>(movingTargetRows);
                    newNodeList.AddRange(toMoveRows);
                    foreach (var newNode in newNodeList)
                    {
                        var cont = true;
                        if (newNode.MovingTargetRow != null)
                        {
                            cont = newVirtRows.IndexOf(newNode) < newVirtRows.IndexOf(outsideRow) && HandleViewAsTree;
                        }
                        if (cont)
                        {
                            var nd = newNode.Node;
                            var c = TreeGrid.GetRowContainer(nd, false);
                            if (c != null)
                            {
                                var rect = VisualTreeHelper.GetDescendantBounds(c);
                                var brush = new VisualBrush(c)
                                {
                                    Viewport = rect,
                                    ViewportUnits = BrushMappingMode.Absolute,
                                };
                                var outsideBackground = new Border
                                {
                                    Background = brush,
                                    Width = c.ActualWidth,
                                    Height = c.ActualHeight
                                };
                                if (nd == Node)
                                {
                                    Brush background = null;
                                    if (DropTarget is TreeGridDropTargetAsChild)
                                    {
                                        background = _parentBrush;
                                    }

                                    var tb = new Border { Background = background };
                                    outsideBackground.Child = tb;
                                }
                                else if (outsideRowsDict2.ContainsKey(nd))
                                {
                                    //background
                                    outsideBackground.Child = new Border
                                    {
                                        Background = System.Windows.Media.Brushes.White,
                                        Opacity = 0.9
                                    };
                                }
                                AddCollapsedToVisualChildren(outsideBackground);
                                newNode.Background = outsideBackground;

                                SetNewPath(newNodesDict, newNode, nd.Parent);
                            }
                            else
                            {
                                SetCellsProperty(newNode, false, visRefCellsDict);

                                for (var i = 0; i < newNode.Cells.Values.Count; i++)
                                {
                                    AddCollapsedToVisualChildren(newNode.Cells.Values.ElementAt(i));
                                }
                            }
                        }
                    }
                    //add Vert
                    if (HandleViewAsTree)
                    {
                        _visualChildren.Add(_uxVert);
                    }

                    //refered by visibile rows    
                    //newNodes vislualise
                    foreach (var newNode in newNodes)
                    {
                        if (newNode.Background == null)
                        {
                            var border = new Border()
                            {
                                MinHeight = AS_CHILD_LEFT_MARGIN,
                                BorderBrush = _borderBrush,
                                BorderThickness = new Thickness(1),
                                Background = asChildBrush
                            };
                            newNode.Background = border;
                        }
                        AddCollapsedToVisualChildren(newNode.Background);

                        if (newNode.NewPath == null)
                        {
                            SetNewPath(newNodesDict, newNode);
                        }
                        if (newNode.Cells == null)
                        {
                            SetCellsProperty(newNode, true, visRefCellsDict);
                        }
                        foreach (var cell in newNode.Cells.Values)
                        {
                            AddCollapsedToVisualChildren(cell);
                        }
                    }

                    #region visualise the correct length of rows
                    var target = outsideRow;
                    if (target == null)
                    {
                        if (_visNodes.Count > 0)
                        {
                            target = movingTargetRows[_visNodes.Count - 1];
                        }
                    }
                    var outsideIdx = newVirtRows.IndexOf(target);

                    var visIdx = Math.Max(0, movingTargetRows.IndexOf(target));
                    if (target != null && outsideIdx > 0 && movingTargetRows.IndexOf(target) == 0)
                    {
                        var validOffset = false;
                        for (var i = outsideIdx + 1; i < newVirtRows.Count; i++)
                        {
                            if (newVirtRows.NodeAt(i).IsOutside)
                            {
                                //find outside node behind -> exist outside node infront of it
                                validOffset = true;
                                break;
                            }
                        }
                        if (!validOffset)
                        {
                            outsideIdx = 0;
                            target = newVirtRows.ItemAt(outsideIdx);
                        }
                    }
                    var visOffset = Math.Max(0, outsideIdx - visIdx);

                    _rows.Clear();
                    for (var i = visOffset; i < newVirtRows.Count; i++)
                    {
                        var row = newVirtRows.ItemAt(i);
                        foreach (var ctrl in row.GetAllControls())
                        {
                            ctrl.Visibility = Visibility.Visible;
                        }
                        _rows.Add(row);
                    }
                    #endregion
                }
            }
        }

        private void AddCollapsedToVisualChildren(FrameworkElement ctrl)
        {
            ctrl.Visibility = Visibility.Collapsed;
            _visualChildren.Add(ctrl);
        }

        /// <summary>
        /// search row which has same or higher layer, if not return end of index  
        /// </summary>
        private static int SearchSameOrHigherLayer(VirtualRows virtualRows, int nodeIdx, List<ITreeGridNode> shownNodes, List<TreeGridDropVirtualRow> notVisButNeededRows, Dictionary<ITreeGridNode, TreeGridDropVirtualRow> outsideRowsDict)
        {
            //get the wished  layer
            var desLayer = virtualRows.NodeAt(nodeIdx).Layer;

            for (var i = nodeIdx + 1; i < virtualRows.Count; i++)
            {
                if (virtualRows.NodeAt(i).Layer <= desLayer)
                {
                    return i;
                }
            }

            //not found, then add more nodes to reach higher layer
            var lastNode = virtualRows.NodeAt(virtualRows.Count - 1);
            //add missing rows
            var search = true;
            var addedRows = new List<TreeGridDropVirtualRow>();
            foreach (var node in shownNodes)
            {
                if (search)
                {
                    if (node == lastNode)
                    {
                        search = false;
                    }
                }
                else
                {
                    if (node.Layer <= desLayer)
                    {
                        break;
                    }
                    var row = new TreeGridDropVirtualRow(node);
                    addedRows.Add(row);

                    TreeGridDropVirtualRow outRow;
                    if (outsideRowsDict.TryGetValue(node, out outRow))
                    {
                        outRow.Node = outRow.Node.CreateOutsideClone();
                        if (outRow.IsMovingTargetRow)
                        {
                            row.MovingTargetRow = outRow;
                        }
                    }
                }
            }
            notVisButNeededRows.AddRange(addedRows);
            virtualRows.AddRange(addedRows);

            return virtualRows.Count;
        }

        private ITreeGridRootNode GetDefaultRoot()
        {
            var root = TreeGrid.Root;
            var parent = GetDefaultParent();
            if (parent != null)
            {
                root = parent.Root;
            }
            return root;
        }

        private ITreeGridNode GetDefaultParent()
        {
            var parent = Node;
            if (DropTarget is TreeGridDropTargetAsChild && Node != null)
            {
                parent = Node.Parent;
            }
            if (parent == null)
            {
                parent = TreeGrid.Root;
            }
            return parent;
        }

        /// <summary>
        /// empty outside row adorner
        /// </summary>
        private void SetCellsProperty(TreeGridDropVirtualRow outsideRow, bool isOutsideRow, Dictionary<TreeGridColumn, FrameworkElement> refCellsDict)
        {
            outsideRow.Cells = new Dictionary<TreeGridColumn, FrameworkElement>();

            foreach (var c in TreeGrid.Columns)
            {
                if (c.Visibility == Visibility.Visible)
                {
                    double refCellWidth = double.NaN;
                    double refCellHeight = double.NaN;
                    var cell = new Border();
                    FrameworkElement refCell;
                    if (refCellsDict.TryGetValue(c, out refCell))
                    {
                        refCellWidth = refCell.ActualWidth;
                        refCellHeight = refCell.ActualHeight;
                        cell.Margin = refCell.Margin;

                        var refControl = refCell as Control;
                        if (refControl != null)
                        {
                            cell.Padding = refControl.Padding;
                            cell.BorderThickness = refControl.BorderThickness;
                        }
                    }
                    else
                    {
                        if (c.Width.IsAbsolute)
                        {
                            refCellWidth = c.Width.Value;
                        }
                    }

                    cell.Width = refCellWidth;

                    if (c is TreeGridTemplateColumn)
                    {
                        var col = (TreeGridTemplateColumn)c;
                        var content = col.CellTemplate.LoadContent() as FrameworkElement;
                        if (content != null)
                        {
                            content.DataContext = outsideRow.Node;
                            content.Height = refCellHeight;
                            if (isOutsideRow)
                            {
                                content.Opacity = 0.5;
                            }
                            if (col.IsTreeColumn)
                            {
                                var level = outsideRow.Node.Layer;
                                //for outside: in -> 0 +n   on -> 0 +n - 1 (below root)              
                                if (isOutsideRow)
                                {
                                    level = outsideRow.NewPath.Count;
                                    if (TreeGrid.HideRoot)
                                    {
                                        level--;
                                    }
                                }
                                var margin = (Thickness)((IValueConverter)new LevelToIndentConverter()).Convert(level, null, null, null);
                                var left = TreeGrid.InternalITreeGrid.GetLeftOffsetOfTreeColumnContent();
                                margin.Left += left; //TreeColumn left Width Indent

                                if (isOutsideRow && DropTarget is TreeGridDropTargetAsChild)
                                {
                                    margin.Left -= AS_CHILD_LEFT_MARGIN;
                                }

                                margin.Left += cell.Margin.Left;
                                margin.Top += cell.Margin.Top;
                                margin.Right += cell.Margin.Right;
                                margin.Bottom += cell.Margin.Bottom;
                                cell.Width = refCellWidth - margin.Left - margin.Right;
                                cell.Margin = margin;
                            }
                            cell.Child = content;
                            outsideRow.Cells[c] = cell;
                        }
                    }
                    else if (c is TreeGridTextColumn)
                    {
                        var col = (TreeGridTextColumn)c;
                        if (col.Binding != null)
                        {
                            var textBlock = new TextBlock
                            {
                                Margin = new Thickness(2, 0, 2, 0),
                                DataContext = outsideRow.Node,
                                Height = refCellHeight
                            };
                            if (isOutsideRow)
                            {
                                textBlock.Opacity = 0.5;
                            }
                            BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, col.Binding);
                            _bindings.Add(textBlock);
                            cell.Child = textBlock;
                            outsideRow.Cells[c] = cell;
                        }
                    }
                }
            }
        }

        private void SetNewPath(Dictionary<ITreeGridNode, TreeGridDropVirtualRow> newNodeDict, TreeGridDropVirtualRow newNode, ITreeGridNode parent = null)
        {
            if (parent == null)
            {
                if (DropTarget is TreeGridDropTargetAsChild)
                {
                    parent = Node; //_dropTarget is AsChildHandler
                }
                else
                {
                    if (Node != null)
                    {
                        parent = Node.Parent;
                    }
                }
                if (parent == null)
                {
                    parent = TreeGrid.Root;
                }
            }

            newNode.InitNewPath();

            if (parent != null)
            {
                TreeGridDropVirtualRow outsideParent;
                if (newNodeDict.TryGetValue(parent, out outsideParent))
                {
                    if (outsideParent.NewPath == null)
                    {
                        SetNewPath(newNodeDict, outsideParent); //when miss out
                    }
                    newNode.NewPath.AddRange(outsideParent.NewPath);
                }
                else
                {
                    newNode.NewPath.AddRange(parent.Path);
                }
                newNode.NewPath.Add(parent);
            }
        }

        #endregion

        #region ArrangeOverride

        protected override Size ArrangeOverride(Size finalSize)
        {
            var asChild = DropTarget is TreeGridDropTargetAsChild;
            //top line and bottom line(optional for historic begin end intendation and outside header)
            //line decoration: begin top , end bottom
            var startTop = double.NaN; //top for the begin line
            var endBottom = double.NaN; //bottom  for the end line
            if (_vertRefPoint != null)
            {
                startTop = _vertRefPoint.Value.Y;
                endBottom = startTop;
            }

            var y = 0.0;
            var scrollLeft = 0.0;
            var rects = new Dictionary<FrameworkElement, Rect>();
            if (_visNodes != null)
            {
                if (_visNodes.Count > 0)
                {
                    var node = _visNodes[0];
                    var container = TreeGrid.GetRowContainer(node, false);
                    scrollLeft = container.TranslatePoint(new Point(), AdornedElement).X;
                }
            }
            _uxBackground.Arrange(new Rect(0, y, finalSize.Width, finalSize.Height));

            foreach (var row in _rows)
            {
                var leftOffset = 0.0;
                if (row.Node.IsOutside & asChild)
                {
                    if (HandleViewAsTree)
                    {
                        leftOffset = AS_CHILD_LEFT_MARGIN;
                    }
                }

                var height = 0.0;
                if (row.Background != null)
                {
                    height = row.Background.DesiredSize.Height;
                }
                if (row.Cells != null)
                {
                    foreach (var column in row.Cells.Keys)
                    {
                        var cell = row.Cells[column];
                        height = Math.Max(height, cell.DesiredSize.Height);
                    }
                }

                if (row.Background != null)
                {
                    var x = height;
                    var actualHeight = Math.Max(0, Math.Min(x, finalSize.Height - y));
                    var newRect = new Rect(scrollLeft + leftOffset, 
                        y, Math.Max(0, finalSize.Width - scrollLeft - leftOffset), actualHeight);
                    rects[row.Background] = newRect;
                }

                if (row.Cells != null)
                {
                    var colX = scrollLeft + leftOffset;
                    foreach (var column in row.Cells.Keys)
                    {
                        var cell = row.Cells[column];

                        var actualHeight = Math.Max(0, Math.Min(cell.DesiredSize.Height, finalSize.Height - y));
                        var actualWidth = Math.Max(0, Math.Min(cell.DesiredSize.Width, finalSize.Width - colX));
                        var newRect = new Rect(colX, y, actualWidth, actualHeight);
                        rects[cell] = newRect;

                        colX += cell.DesiredSize.Width;
                        if (column is TreeGridTemplateColumn && ((TreeGridTemplateColumn)column).IsTreeColumn)
                        {
                            colX -= leftOffset;
                        }
                    }
                }

                if (row.Node == Node && asChild)
                {
                    //process the begin line
                    if (endBottom.Equals(double.NaN))
                    {
                        endBottom = y;
                    }
                    else
                    {
                        endBottom = Math.Max(y, endBottom);
                    }
                }
                else if(row.Node.IsOutside)
                {
                    //process the end line
                    if (startTop.Equals(double.NaN))
                    {
                        startTop = y;
                    }
                    else
                    {
                        startTop = Math.Min(y, startTop);
                    }
                }
                y += height;
                if (row.Node == Node && asChild)
                {
                    //process the end line
                    if (startTop.Equals(double.NaN))
                    {
                        startTop = y;
                    }
                    else
                    {
                        startTop = Math.Max(y, endBottom);
                    }
                }
                else if (row.Node.IsOutside)
                {
                    //process the begin line
                    if (endBottom.Equals(double.NaN))
                    {
                        endBottom = y;
                    }
                    else
                    {
                        endBottom = Math.Max(y, endBottom);
                    }
                }
            }

            //outside vertical line
            if (!startTop.Equals(double.NaN) && startTop < endBottom)
            {
                var height = endBottom - startTop;
                var actualHeight = Math.Max(0, Math.Min(height, finalSize.Height - startTop));
                var shiftLeft = 0.0;
                if (_vertRefPoint.HasValue)
                {
                    shiftLeft = _vertRefPoint.Value.X - 5;
                }
                _uxVert.Arrange(new Rect(shiftLeft, startTop, AS_CHILD_LEFT_MARGIN, actualHeight));
            }

            foreach (var ctrl in rects.Keys)
            {
                ctrl.Arrange(rects[ctrl]);
            }

            return finalSize;
        }
        #endregion

        #region Nested class: VirtualRows

        private class VirtualRows
        {
            private readonly List<TreeGridDropVirtualRow> _list = new List<TreeGridDropVirtualRow>();
            private readonly HashSet<TreeGridDropVirtualRow> _dict = new HashSet<TreeGridDropVirtualRow>();

            internal void AddRange(IEnumerable<TreeGridDropVirtualRow> source)
            {
                InsertRange(_list.Count, source);
            }

            internal void RemoveRange(IEnumerable<TreeGridDropVirtualRow> source)
            {
                foreach (var val in source)
                {
                    _list.Remove(val);
                }
                _dict.ExceptWith(source);
            }

            internal void InsertRange(int insertIdx, IEnumerable<TreeGridDropVirtualRow> source)
            {
                foreach (var val in source)
                {
                    if (!_dict.Contains(val))
                    {
                        _list.Insert(insertIdx, val);
                        insertIdx++;
                        _dict.Add(val);
                    }
                }
            }

            internal void Sort(ITreeGrid treeGrid)
            {
                var values = new List<ITreeGridNode>();
                var d = new Dictionary<ITreeGridNode, TreeGridDropVirtualRow>();
                foreach (var row in _list)
                {
                    var node = row.Node;
                    d.Add(node, row);
                    values.Add(node);
                }
                treeGrid.Sort(values);
                
                _list.Clear();
                foreach (var key in values)
                {
                    _list.Add(d[key]);
                }
            }

            internal ITreeGridNode NodeAt(int idx)
            {
                return _list[idx].Node;
            }

            internal TreeGridDropVirtualRow ItemAt(int idx)
            {
                return _list[idx];
            }

            internal int IndexOf(TreeGridDropVirtualRow row)
            {
                return _list.IndexOf(row);
            }

            internal int IndexOf(ITreeGridNode node)
            {
                for (var i = 0; i < _list.Count; i++)
                {
                    if (_list[i].Node == node)
                    {
                        return i;
                    }
                }

                return -1;
            }

            public int Count { get { return _list.Count; } }
        }

        #endregion
    }
}
