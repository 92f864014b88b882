using RenmeNia.Util.Public;

namespace RenmeNia.Util.Command;

/// <summary>
/// Provides commands for execution.
/// </summary>
/// <seealso cref="RenmeNia.Util.Public.ExtCommand"/>
public static class InoCommands
{
	# region commands ids

	/// <summary>
	/// Shows or hides the content of dynamic diagrams.
	/// </summary>
	public const string AnalysisOpenContentConfigId = "AnalysisOpenContentConfig";

	/// <summary>
	/// Shows or hides the display configuration.
	/// </summary>
	public const string AnalysisOpenDisplayConfigId = "AnalysisOpenDisplayConfig";

	/// <summary>
	/// Starts a supply chain analysis with the selected element.
	/// </summary>
	public const string AnalysisStartWithSelectedObjectId = "AnalysisStartWithSelectedObject";

	/// <summary>
	/// Adds the selected element as end element of the supply chain analysis.
	/// </summary>
	public const string AnalysisAddToEndElementsId = "AnalysisAddToEndElements";

	/// <summary>
	/// Replaces the end elements of the supply chain analysis by the selected element.
	/// </summary>
	public const string AnalysisSetAsEndElementsId = "AnalysisSetAsEndElements";

	/// <summary>
	/// Visualizes the supply chain from the start to an end element.
	/// </summary>
	public const string AnalysisEndElementSearchId = "AnalysisEndElementSearch";

	/// <summary>
	/// Visualizes the search for a shortest path between two process elements.
	/// </summary>
	public const string AnalysisSelectTargetForShortestPathId = "AnalysisSelectTargetForShortestPath";

	/// <summary>
	/// Removes all shortest paths.
	/// </summary>
	public const string AnalysisRemoveShortestPathId = "AnalysisRemoveShortestPath";

	/// <summary>
	/// Switches on or off, if search direction should be considered for searching shortest path.
	/// </summary>
	public const string AnalysisConsiderShortestPathDirectionId = "AnalysisConsiderShortestPathDirection";

	/// <summary>
	/// Dependent nodes that are not in the current search results are not included while tracing.
	/// </summary>
	public const string AnalysisIsTraceDependentNodesActiveId = "AnalysisIsTraceDependentNodesActive";

	/// <summary>
	/// Shows all edges.
	/// </summary>
	public const string AnalysisAllEdgesId = "AnalysisAllEdges";

	/// <summary>
	/// Shows only the shortest path to the target node.
	/// </summary>
	public const string AnalysisOnlyShortestPathId = "AnalysisOnlyShortestPath";

	/// <summary>
	/// Smoothen edges with arc segments.
	/// </summary>
	public const string AnalysisShowSmoothId = "AnalysisShowSmooth";

	/// <summary>
	/// Toggles automatic updating the graph in case of an element having a new activity assigned or the definition of an element has changed.
	/// </summary>
	public const string AnalysisToggleAutoRefreshId = "AnalysisToggleAutoRefresh";

	/// <summary>
	/// Recalculates the result graph.
	/// </summary>
	public const string AnalysisRefreshGraphId = "AnalysisRefreshGraph";

	/// <summary>
	/// Enter full-screen mode.
	/// </summary>
	public const string AnimFullScreenId = "AnimFullScreen";

	/// <summary>
	/// Starts the animator.
	/// </summary>
	public const string AnimatorOpenId = "AnimatorOpen";

	/// <summary>
	/// Opens the process paths dialog.
	/// </summary>
	public const string AnimLoadPathsId = "AnimLoadPaths";

	/// <summary>
	/// Animation mode
	/// </summary>
	public const string AnimModeAnimationId = "AnimModeAnimation";

	/// <summary>
	/// Path definition mode.
	/// </summary>
	public const string AnimModePathDefinitionId = "AnimModePathDefinition";

	/// <summary>
	/// Opens the path details in the code editor in text mode.
	/// </summary>
	public const string AnimOpenPathId = "AnimOpenPath";

	/// <summary>
	/// Process paths will be executed repeatedly.
	/// </summary>
	public const string AnimToggleLoopId = "AnimToggleLoop";

	/// <summary>
	/// Switches between text and tree mode in the code editor.
	/// </summary>
	public const string AnimOpenPathTreeId = "AnimOpenPathTree";

	/// <summary>
	/// Opens the attachment preview window.
	/// </summary>
	public const string AnimOpenAttachmentPreviewId = "AnimOpenAttachmentPreview";

	/// <summary>
	/// Deletes all steps of the process path.
	/// </summary>
	public const string AnimPathDeleteId = "AnimPathDelete";

	/// <summary>
	/// Pauses the currently running animation.
	/// </summary>
	public const string AnimPauseId = "AnimPause";

	/// <summary>
	/// Plays the currently loaded and set up path.
	/// </summary>
	public const string AnimPlayId = "AnimPlay";

	/// <summary>
	/// Plays a single animation step.
	/// </summary>
	public const string AnimPlayStepId = "AnimPlayStep";

	/// <summary>
	/// Resets the animation.
	/// </summary>
	public const string AnimResetId = "AnimReset";

	/// <summary>
	/// Starts the animation.
	/// </summary>
	public const string AnimRunId = "AnimRun";

	/// <summary>
	/// Saves the current process path.
	/// </summary>
	public const string AnimSavePathId = "AnimSavePath";

	/// <summary>
	/// Sets the speed of the animation iteration.
	/// </summary>
	public const string AnimSpeedId = "AnimSpeed";

	/// <summary>
	/// Steps one step backward.
	/// </summary>
	public const string AnimStepBackwardId = "AnimStepBackward";

	/// <summary>
	/// Steps one step forward.
	/// </summary>
	public const string AnimStepForwardId = "AnimStepForward";

	/// <summary>
	/// Identifier of the step-into command; its lookup property reads the registry key formed by
	/// prefixing "CmdKey" to this same text, so the two names must change together.
	/// </summary>
	public const string AnimStepIntoId = "AnimStepInto";

	/// <summary>
	/// Identifier of the step-over command; paired with the registry key "CmdKeyAnimStepOver" read
	/// by the AnimStepOver property.
	/// </summary>
	public const string AnimStepOverId = "AnimStepOver";

	/// <summary>
	/// Aligns the selected diagram elements to the left side of the overall bounding box.
	/// </summary>
	public const string DiagramAlignLeftId = "DiagramAlignLeft";

	/// <summary>
	/// Aligns the selected diagram elements to the top of the overall bounding box.
	/// </summary>
	public const string DiagramAlignTopId = "DiagramAlignTop";

	/// <summary>
	/// Aligns the selected diagram elements to the right side of the overall bounding box.
	/// </summary>
	public const string DiagramAlignRightId = "DiagramAlignRight";

	/// <summary>
	/// Aligns the selected diagram elements to the bottom of the overall bounding box.
	/// </summary>
	public const string DiagramAlignBottomId = "DiagramAlignBottom";

	/// <summary>
	/// Aligns the selected diagram elements to the horizontal center of the overall bounding box.
	/// </summary>
	public const string DiagramAlignHorizontalCenterId = "DiagramAlignHorizontalCenter";

	/// <summary>
	/// Aligns the selected diagram elements to the vertical center of the overall bounding box.
	/// </summary>
	public const string DiagramAlignVerticalCenterId = "DiagramAlignVerticalCenter";

	/// <summary>
	/// Distributes the selected diagram elements horizontally.
	/// </summary>
	public const string DiagramDistributeHorizontalId = "DiagramDistributeHorizontal";

	/// <summary>
	/// Distributes the selected diagram elements vertically.
	/// </summary>
	public const string DiagramDistributeVerticalId = "DiagramDistributeVertical";

	/// <summary>
	/// Resizes the selected diagram elements to the width of the first selected diagram element.
	/// </summary>
	public const string DiagramSetSameWidthId = "DiagramSetSameWidth";

	/// <summary>
	/// Resizes the selected diagram elements to the height of the first selected diagram element.
	/// </summary>
	public const string DiagramSetSameHeightId = "DiagramSetSameHeight";

	/// <summary>
	/// Resizes the selected diagram elements to the size of the first selected diagram element.
	/// </summary>
	public const string DiagramSetSameSizeId = "DiagramSetSameSize";

	/// <summary>
	/// Resizes the selected diagram elements to the default size.
	/// </summary>
	public const string DiagramSetDefaultSizeId = "DiagramSetDefaultSize";

	/// <summary>
	/// Zooms into or out of the diagram.
	/// </summary>
	public const string DiagramZoomId = "DiagramZoom";

	/// <summary>
	/// Zooms into the diagram.
	/// </summary>
	public const string DiagramZoomInId = "DiagramZoomIn";

	/// <summary>
	/// Zooms out of the diagram.
	/// </summary>
	public const string DiagramZoomOutId = "DiagramZoomOut";

	/// <summary>
	/// Zooms the diagram to fit the diagram view size.
	/// </summary>
	public const string DiagramZoomOverviewId = "DiagramZoomOverview";

	/// <summary>
	/// Zooms the diagram to 100 percent.
	/// </summary>
	public const string DiagramZoom100Id = "DiagramZoom100";

	/// <summary>
	/// Zooms the diagram to the selection.
	/// </summary>
	public const string DiagramZoomSelectedId = "DiagramZoomSelected";

	/// <summary>
	/// Resets the position of the selected element to its default position.
	/// </summary>
	public const string DiagramSetDefaultPositionId = "DiagramSetDefaultPosition";

	/// <summary>
	/// Resets the size of the selected element to its default size.
	/// </summary>
	public const string DiagramSetOptimalSizeId = "DiagramSetOptimalSize";

	/// <summary>
	/// Resets the height of the header to its default height according to its content.
	/// </summary>
	public const string DiagramSetOptimalContainerHeaderSizeId = "DiagramSetOptimalContainerHeaderSize";

	/// <summary>
	/// Sets all selected edges to the layout specified by the active tool.
	/// </summary>
	public const string DiagramSetEdgeLayoutToolDefaultId = "DiagramSetEdgeLayoutToolDefault";

	/// <summary>
	/// Sets all selected edges to its default layout.
	/// </summary>
	public const string DiagramSetEdgeLayoutDefaultId = "DiagramSetEdgeLayoutDefault";

	/// <summary>
	/// Sets all selected edges to the orthogonal layout.
	/// </summary>
	public const string DiagramSetEdgeLayoutHorVerId = "DiagramSetEdgeLayoutHorVer";

	/// <summary>
	/// Sets all selected edges to the polygon layout.
	/// </summary>
	public const string DiagramSetEdgeLayoutPolygonId = "DiagramSetEdgeLayoutPolygon";

	/// <summary>
	/// Sets a user-defined fill color for the selected elements.
	/// </summary>
	public const string DiagramSetUserColorId = "DiagramSetUserColor";

	/// <summary>
	/// Resets the user-defined fill color for the selected elements.
	/// </summary>
	public const string DiagramResetUserColorId = "DiagramResetUserColor";

	/// <summary>
	/// Sets a user-defined fill color for the selected elements.
	/// </summary>
	public const string DiagramElementFillColorId = "DiagramElementFillColor";

	/// <summary>
	/// Identifier of the subtract command; paired with the key "CmdKeyDiagramSubtract" used by
	/// DiagramSubtract.
	/// </summary>
	public const string DiagramSubtractId = "DiagramSubtract";

	/// <summary>
	/// Identifier of the add command; paired with the key "CmdKeyDiagramAdd" used by DiagramAdd.
	/// </summary>
	public const string DiagramAddId = "DiagramAdd";

	/// <summary>
	/// Sets up the tool for rectangle creation.
	/// </summary>
	public const string DiagramShapeCreateRectangleId = "DiagramShapeCreateRectangle";

	/// <summary>
	/// Identifier for adding an existing element; paired with the key "CmdKeyDiagramAddExisting".
	/// </summary>
	public const string DiagramAddExistingId = "DiagramAddExisting";

	/// <summary>
	/// Activates or deactivation grid.
	/// </summary>
	public const string DiagramViewShowGridId = "DiagramViewShowGrid";

	/// <summary>
	/// Switches on/off whether edges to elements should enter the element corresponding to their original coordinates.
	/// </summary>
	public const string DiagramViewShowCorrectId = "DiagramViewShowCorrect";

	/// <summary>
	/// Reconnects the source of the selected connector.
	/// </summary>
	public const string DiagramReconnectSourceId = "DiagramReconnectSource";

	/// <summary>
	/// Reconnects the target of the selected connector.
	/// </summary>
	public const string DiagramReconnectTargetId = "DiagramReconnectTarget";

	/// <summary>
	/// Merges the selected foreign keys to one foreign key.
	/// </summary>
	public const string DiagramForeignKeyMergeId = "DiagramForeignKeyMerge";

	/// <summary>
	/// Splits the source table of the selected foreign key to two tables with a column of the foreign key added to each table.
	/// </summary>
	public const string DiagramForeignKeySplitId = "DiagramForeignKeySplit";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKey1Id = "DiagramForeignKeyMergeToUniqueKey1";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKey2Id = "DiagramForeignKeyMergeToUniqueKey2";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKey3Id = "DiagramForeignKeyMergeToUniqueKey3";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKey4Id = "DiagramForeignKeyMergeToUniqueKey4";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKey5Id = "DiagramForeignKeyMergeToUniqueKey5";

	/// <summary>
	/// Merges the foreign key to an existing unique key.
	/// </summary>
	public const string DiagramForeignKeyMergeToUniqueKeyMoreId = "DiagramForeignKeyMergeToUniqueKeyMore";

	/// <summary>
	/// Merges the foreign key to an existing foreign key.
	/// </summary>
	public const string DiagramForeignKeyMergeToForeignKeyId = "DiagramForeignKeyMergeToForeignKey";

	/// <summary>
	/// Merges the selected columns.
	/// </summary>
	public const string DiagramTableColumnsMergeColumnsId = "DiagramTableColumnsMergeColumns";

	/// <summary>
	/// Splits the column at its half size.
	/// </summary>
	public const string DiagramTableColumnsSplitColumnsId = "DiagramTableColumnsSplitColumns";

	/// <summary>
	/// Splits the selected column at its half size and moves the column to the table that has a foreign key reference to the original table.
	/// </summary>
	public const string DiagramTableColumnsSplitForeignKeyColumnsId = "DiagramTableColumnsSplitForeignKeyColumns";

	/// <summary>
	/// Splits the selected row at half size.
	/// </summary>
	public const string DiagramTableSplitRowsId = "DiagramTableSplitRows";

	/// <summary>
	/// Merges the selected rows.
	/// </summary>
	public const string DiagramTableMergeSiblingsId = "DiagramTableMergeSiblings";

	/// <summary>
	/// Identifier for moving a process definition here; paired with the key
	/// "CmdKeyDiagramProcessMoveDefinitionHere".
	/// </summary>
	public const string DiagramProcessMoveDefinitionHereId = "DiagramProcessMoveDefinitionHere";

	/// <summary>
	/// Assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public const string DiagramProcessSetDefinitionId = "DiagramProcessSetDefinition";

	/// <summary>
	/// Instantiates and adds missing content.
	/// </summary>
	public const string DiagramProcessShowCompleteId = "DiagramProcessShowComplete";

	/// <summary>
	/// Identifier for removing a lane set; paired with the key "CmdKeyDiagramProcessRemoveLaneSet".
	/// </summary>
	public const string DiagramProcessRemoveLaneSetId = "DiagramProcessRemoveLaneSet";

	/// <summary>
	/// Process-level data flow toggle, kept apart from DiagramToggleDataFlowId; the two identifiers
	/// and their keys differ and must not be swapped.
	/// </summary>
	public const string DiagramProcessToggleDataFlowId = "DiagramProcessToggleDataFlow";

	/// <summary>
	/// Shows or hides the sequence flow from the selected gateway to the input gateway.
	/// </summary>
	public const string DiagramProcessShowPathId = "DiagramProcessShowPath";

	/// <summary>
	/// Identifier for inverting an edge; paired with the key "CmdKeyDiagramInvertEdge".
	/// </summary>
	public const string DiagramInvertEdgeId = "DiagramInvertEdge";

	/// <summary>
	/// Identifier for toggling a comment; paired with the key "CmdKeyDiagramToggleComment".
	/// </summary>
	public const string DiagramToggleCommentId = "DiagramToggleComment";

	/// <summary>
	/// Identifier for the DynDia completeness toggle; paired with the key
	/// "CmdKeyDiagramToggleDynDiaCompleteness".
	/// </summary>
	public const string DiagramToggleDynDiaCompletenessId = "DiagramToggleDynDiaCompleteness";

	/// <summary>
	/// Toggles the visibility of the connector from task to call element.
	/// </summary>
	public const string DiagramToggleDataFlowId = "DiagramToggleDataFlow";

	/// <summary>
	/// Collaboration counterpart of DiagramProcessMoveDefinitionHereId; paired with the key
	/// "CmdKeyDiagramCollaborationMoveDefinitionHere".
	/// </summary>
	public const string DiagramCollaborationMoveDefinitionHereId = "DiagramCollaborationMoveDefinitionHere";

	/// <summary>
	/// Assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public const string DiagramCollaborationSetDefinitionId = "DiagramCollaborationSetDefinition";

	/// <summary>
	/// Instantiates and adds missing content.
	/// </summary>
	public const string DiagramCollaborationShowCompleteId = "DiagramCollaborationShowComplete";

	/// <summary>
	/// Identifier for maintaining relations; paired with the key "CmdKeyDiagramMaintainRelations".
	/// </summary>
	public const string DiagramMaintainRelationsId = "DiagramMaintainRelations";

	/// <summary>
	/// Connects the following step with the current one to a sequence flow.
	/// </summary>
	public const string DiagramSequenceFlowSplitId = "DiagramSequenceFlowSplit";

	/// <summary>
	/// Activity-flow counterpart of DiagramSequenceFlowSplitId; paired with the key
	/// "CmdKeyDiagramActivityFlowSplit".
	/// </summary>
	public const string DiagramActivityFlowSplitId = "DiagramActivityFlowSplit";

	/// <summary>
	/// Identifier of the eye dropper command; paired with the key "CmdKeyDiagramEyeDropper".
	/// </summary>
	public const string DiagramEyeDropperId = "DiagramEyeDropper";

	/// <summary>
	/// Identifier for setting the default color; paired with the key
	/// "CmdKeyDiagramSetDefaultColor".
	/// </summary>
	public const string DiagramSetDefaultColorId = "DiagramSetDefaultColor";

	/// <summary>
	/// Toggles the delete state.
	/// </summary>
	public const string DiagramLinkDeleteId = "DiagramLinkDelete";

	/// <summary>
	/// Identifier for showing a callout; paired with the key "CmdKeyDiagramShowCallout".
	/// </summary>
	public const string DiagramShowCalloutId = "DiagramShowCallout";

	/// <summary>
	/// Identifier for clearing a definition; paired with the key "CmdKeyDiagramClearDefinition".
	/// </summary>
	public const string DiagramClearDefinitionId = "DiagramClearDefinition";

	/// <summary>
	/// Identifier for clearing a type; paired with the key "CmdKeyDiagramClearType".
	/// </summary>
	public const string DiagramClearTypeId = "DiagramClearType";

	/// <summary>
	/// The lower-case "entry" is part of the value and of the key
	/// "CmdKeyDiagramConfigCompartmententry"; lookups compare the exact text.
	/// </summary>
	public const string DiagramConfigCompartmententryId = "DiagramConfigCompartmententry";

	/// <summary>
	/// Refactors the selected master graph object to a diagram element.
	/// </summary>
	public const string DiagramRefactoringMasterToNewDiagramId = "DiagramRefactoringMasterToNewDiagram";

	/// <summary>
	/// Refactors the selected diagram element to a subprocess call.
	/// </summary>
	public const string DiagramRefactoringSubProcessToCallId = "DiagramRefactoringSubProcessToCall";

	/// <summary>
	/// Refactors the call subprocess to a normal subprocess including all content.
	/// </summary>
	public const string DiagramRefactoringCallToSubProcessId = "DiagramRefactoringCallToSubProcess";

	/// <summary>
	/// Creates a global task for the selected task and refactores the selected task into a call task.
	/// </summary>
	public const string DiagramRefactoringTaskToGlobalTaskId = "DiagramRefactoringTaskToGlobalTask";

	/// <summary>
	/// Refactors the selected diagram element to the general classifier.
	/// </summary>
	public const string DiagramRefactoringStructuredClassifierToClassifierId = "DiagramRefactoringStructuredClassifierToClassifier";

	/// <summary>
	/// Refactors the selected diagram element to the structured classifier.
	/// </summary>
	public const string DiagramRefactoringClassifierToStructuredClassifierId = "DiagramRefactoringClassifierToStructuredClassifier";

	/// <summary>
	/// Sets the resource Label Orientation to none
	/// </summary>
	public const string DiagramResourceOrientationNoneId = "DiagramResourceOrientationNone";

	/// <summary>
	/// Sets the resource Label Orientation to horizontal
	/// </summary>
	public const string DiagramResourceOrientationHorizontalId = "DiagramResourceOrientationHorizontal";

	/// <summary>
	/// Sets the resource Label Orientation to vertical left
	/// </summary>
	public const string DiagramResourceOrientationVerticalLeftId = "DiagramResourceOrientationVerticalLeft";

	/// <summary>
	/// Sets the resource Label Orientation to vertical right
	/// </summary>
	public const string DiagramResourceOrientationVerticalRightId = "DiagramResourceOrientationVerticalRight";

	/// <summary>
	/// Sets the resource Label Orientation to vertical left and right
	/// </summary>
	public const string DiagramResourceOrientationVerticalLeftRightId = "DiagramResourceOrientationVerticalLeftRight";

	/// <summary>
	/// Identifier of the GC dyn tree layout; paired with the key "CmdKeyDiagramGCDynLayoutTree".
	/// </summary>
	public const string DiagramGCDynLayoutTreeId = "DiagramGCDynLayoutTree";

	/// <summary>
	/// Identifier of the GC dyn circle layout; paired with the key
	/// "CmdKeyDiagramGCDynLayoutCircle".
	/// </summary>
	public const string DiagramGCDynLayoutCircleId = "DiagramGCDynLayoutCircle";

	/// <summary>
	/// Identifier of the GC dyn layer layout; paired with the key "CmdKeyDiagramGCDynLayoutLayer".
	/// </summary>
	public const string DiagramGCDynLayoutLayerId = "DiagramGCDynLayoutLayer";

	/// <summary>
	/// Identifier of the relocate command; paired with the key "CmdKeyDiagramRelocate".
	/// </summary>
	public const string DiagramRelocateId = "DiagramRelocate";

	/// <summary>
	/// Identifier for setting a gateway type; paired with the key "CmdKeyDiagramGatewaySetType".
	/// </summary>
	public const string DiagramGatewaySetTypeId = "DiagramGatewaySetType";

	/// <summary>
	/// Identifier for setting a resource type; paired with the key "CmdKeyDiagramResourceSetType".
	/// </summary>
	public const string DiagramResourceSetTypeId = "DiagramResourceSetType";

	/// <summary>
	/// Identifier for setting a subprocess type; paired with the key
	/// "CmdKeyDiagramSubprocessSetType".
	/// </summary>
	public const string DiagramSubprocessSetTypeId = "DiagramSubprocessSetType";

	/// <summary>
	/// Identifier for toggling a triggered subprocess; paired with the key
	/// "CmdKeyDiagramSubprocessToggleTriggered".
	/// </summary>
	public const string DiagramSubprocessToggleTriggeredId = "DiagramSubprocessToggleTriggered";

	/// <summary>
	/// Identifier for setting a task type; paired with the key "CmdKeyDiagramTaskSetType".
	/// </summary>
	public const string DiagramTaskSetTypeId = "DiagramTaskSetType";

	/// <summary>
	/// "Charx" is part of the value and of the key "CmdKeyDiagramActivitySetLoopCharx"; both must
	/// keep the same spelling.
	/// </summary>
	public const string DiagramActivitySetLoopCharxId = "DiagramActivitySetLoopCharx";

	/// <summary>
	/// Identifier for toggling compensation; paired with the key
	/// "CmdKeyDiagramActivityToggleCompensation".
	/// </summary>
	public const string DiagramActivityToggleCompensationId = "DiagramActivityToggleCompensation";

	/// <summary>
	/// Assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public const string DefinitionAssignId = "DefinitionAssign";

	/// <summary>
	/// Reverses the order of the elements in the fifo.
	/// </summary>
	public const string DiagramTurnReadDirectionId = "DiagramTurnReadDirection";

	/// <summary>
	/// Identifier for toggling annotations; paired with the key "CmdKeyDiagramToggleAnnotation".
	/// </summary>
	public const string DiagramToggleAnnotationId = "DiagramToggleAnnotation";

	/// <summary>
	/// Identifier for a new annotation; paired with the key "CmdKeyDiagramAnnotationNew".
	/// </summary>
	public const string DiagramAnnotationNewId = "DiagramAnnotationNew";

	/// <summary>
	/// Identifier for deleting an annotation; paired with the key "CmdKeyDiagramAnnotationDelete".
	/// </summary>
	public const string DiagramAnnotationDeleteId = "DiagramAnnotationDelete";

	/// <summary>
	/// Identifier for answering an annotation; paired with the key "CmdKeyDiagramAnnotationAnswer".
	/// </summary>
	public const string DiagramAnnotationAnswerId = "DiagramAnnotationAnswer";

	/// <summary>
	/// Splits a socket-ball connector to an edge.
	/// </summary>
	public const string DiagramSocketBallSplitId = "DiagramSocketBallSplit";

	/// <summary>
	/// Merges an edge to a socket-ball connector.
	/// </summary>
	public const string DiagramSocketBallMergeId = "DiagramSocketBallMerge";

	/// <summary>
	/// Expands all nodes.
	/// </summary>
	public const string DiagramExpandAllId = "DiagramExpandAll";

	/// <summary>
	/// Counterpart of DiagramExpandAllId; paired with the key "CmdKeyDiagramCollapseAll".
	/// </summary>
	public const string DiagramCollapseAllId = "DiagramCollapseAll";

	/// <summary>
	/// Makes all edges to and from the node visible.
	/// </summary>
	public const string DiagramShowThisEdgeId = "DiagramShowThisEdge";

	/// <summary>
	/// Hides all edges to and from the node, that is already displayed.
	/// </summary>
	public const string DiagramHideThisEdgeId = "DiagramHideThisEdge";

	/// <summary>
	/// Makes all edges of this diagram visible.
	/// </summary>
	public const string DiagramShowAllEdgesId = "DiagramShowAllEdges";

	/// <summary>
	/// Counterpart of DiagramShowAllEdgesId; paired with the key "CmdKeyDiagramHideAllEdges".
	/// </summary>
	public const string DiagramHideAllEdgesId = "DiagramHideAllEdges";

	/// <summary>
	/// Makes all edges connected to the node visible.
	/// </summary>
	public const string DiagramShowConnectedEdgesId = "DiagramShowConnectedEdges";

	/// <summary>
	/// Hides all edges connected to the node, that are already displayed.
	/// </summary>
	public const string DiagramHideConnectedEdgesId = "DiagramHideConnectedEdges";

	/// <summary>
	/// Lets select the input and output pin 
	/// </summary>
	public const string DiagramAdjustPinsId = "DiagramAdjustPins";

	/// <summary>
	/// Lets select the input and output pin 
	/// </summary>
	public const string DiagramEditInterfaceId = "DiagramEditInterface";

	/// <summary>
	/// Identifier for adding a port; paired with the key "CmdKeyDiagramAddPort".
	/// </summary>
	public const string DiagramAddPortId = "DiagramAddPort";

	/// <summary>
	/// Identifier for adding to start elements; paired with the key
	/// "CmdKeyDiagramAddToStartElements".
	/// </summary>
	public const string DiagramAddToStartElementsId = "DiagramAddToStartElements";

	/// <summary>
	/// Identifier for showing as container; paired with the key "CmdKeyDiagramShowAsContainer".
	/// </summary>
	public const string DiagramShowAsContainerId = "DiagramShowAsContainer";

	/// <summary>
	/// Identifier for finding a name in content; paired with the key
	/// "CmdKeyDiagramFindNameInContent".
	/// </summary>
	public const string DiagramFindNameInContentId = "DiagramFindNameInContent";
	
	/// <summary>
	/// Splits the edge to two typed connectors that both end in a socket ball node.
	/// </summary>
	public const string DiagramEdgeSplitId = "DiagramEdgeSplit";

	/// <summary>
	/// Counterpart of DiagramEdgeSplitId; paired with the key "CmdKeyDiagramConnectorMerge".
	/// </summary>
	public const string DiagramConnectorMergeId = "DiagramConnectorMerge";

	/// <summary>
	/// Identifier for setting UML cardinality as named; paired with the key
	/// "CmdKeyDiagramUMLSetCard".
	/// </summary>
	public const string DiagramUMLSetCardId = "DiagramUMLSetCard";

	/// <summary>
	/// Identifier for setting the aggregation kind; paired with the key
	/// "CmdKeyDiagramUMLSetAggregationKind".
	/// </summary>
	public const string DiagramUMLSetAggregationKindId = "DiagramUMLSetAggregationKind";

	/// <summary>
	/// Identifier for toggling navigation; paired with the key "CmdKeyDiagramUMLToggleNavigation".
	/// </summary>
	public const string DiagramUMLToggleNavigationId = "DiagramUMLToggleNavigation";

	/// <summary>
	/// Split member of the generalization split/merge/merge-same triple; the same three-way pattern
	/// repeats for dependency, ownership and association.
	/// </summary>
	public const string DiagramGeneralizationSplitId = "DiagramGeneralizationSplit";

	/// <summary>
	/// Merge member of the generalization triple; paired with the key
	/// "CmdKeyDiagramGeneralizationMerge".
	/// </summary>
	public const string DiagramGeneralizationMergeId = "DiagramGeneralizationMerge";

	/// <summary>
	/// Merge-same member of the generalization triple; paired with the key
	/// "CmdKeyDiagramGeneralizationMergeSame".
	/// </summary>
	public const string DiagramGeneralizationMergeSameId = "DiagramGeneralizationMergeSame";

	/// <summary>
	/// Split member of the dependency triple; paired with the key "CmdKeyDiagramDependencySplit".
	/// </summary>
	public const string DiagramDependencySplitId = "DiagramDependencySplit";

	/// <summary>
	/// Merge member of the dependency triple; paired with the key "CmdKeyDiagramDependencyMerge".
	/// </summary>
	public const string DiagramDependencyMergeId = "DiagramDependencyMerge";

	/// <summary>
	/// Merge-same member of the dependency triple; paired with the key
	/// "CmdKeyDiagramDependencyMergeSame".
	/// </summary>
	public const string DiagramDependencyMergeSameId = "DiagramDependencyMergeSame";

	/// <summary>
	/// Split member of the ownership triple; paired with the key "CmdKeyDiagramOwnershipSplit".
	/// </summary>
	public const string DiagramOwnershipSplitId = "DiagramOwnershipSplit";

	/// <summary>
	/// Merge member of the ownership triple; paired with the key "CmdKeyDiagramOwnershipMerge".
	/// </summary>
	public const string DiagramOwnershipMergeId = "DiagramOwnershipMerge";

	/// <summary>
	/// Merge-same member of the ownership triple; paired with the key
	/// "CmdKeyDiagramOwnershipMergeSame".
	/// </summary>
	public const string DiagramOwnershipMergeSameId = "DiagramOwnershipMergeSame";
	
	/// <summary>
	/// Split member of the association triple; paired with the key "CmdKeyDiagramAssociationSplit".
	/// </summary>
	public const string DiagramAssociationSplitId = "DiagramAssociationSplit";

	/// <summary>
	/// Merge member of the association triple; paired with the key "CmdKeyDiagramAssociationMerge".
	/// </summary>
	public const string DiagramAssociationMergeId = "DiagramAssociationMerge";

	/// <summary>
	/// Merge-same member of the association triple; paired with the key
	/// "CmdKeyDiagramAssociationMergeSame".
	/// </summary>
	public const string DiagramAssociationMergeSameId = "DiagramAssociationMergeSame";

	/// <summary>
	/// Split half of the data/sequence flow pair; paired with the key
	/// "CmdKeyDiagramDataSeqFlowSplit".
	/// </summary>
	public const string DiagramDataSeqFlowSplitId = "DiagramDataSeqFlowSplit";

	/// <summary>
	/// Merge half of the data/sequence flow pair; paired with the key
	/// "CmdKeyDiagramDataSeqFlowMerge".
	/// </summary>
	public const string DiagramDataSeqFlowMergeId = "DiagramDataSeqFlowMerge";

	/// <summary>
	/// Identifier for assigning an association structure; paired with the key
	/// "CmdKeyDiagramAssociationStructureAssign".
	/// </summary>
	public const string DiagramAssociationStructureAssignId = "DiagramAssociationStructureAssign";

	/// <summary>
	/// Identifier for nesting contents; paired with the key "CmdKeyDiagramNestContents".
	/// </summary>
	public const string DiagramNestContentsId = "DiagramNestContents";

	/// <summary>
	/// This identifier starts with "Hdr", not "Diagram", and its key is
	/// "CmdKeyHdrDiagramMemberCreate".
	/// </summary>
	public const string HdrDiagramMemberCreateId = "HdrDiagramMemberCreate";

	/// <summary>
	/// Type-side counterpart of DefinitionAssignId; paired with the key "CmdKeyTypeAssign".
	/// </summary>
	public const string TypeAssignId = "TypeAssign";
	
	/// <summary>
	/// Identifier for more definitions; paired with the key "CmdKeyMoreDefinitions".
	/// </summary>
	public const string MoreDefinitionsId = "MoreDefinitions";

	/// <summary>
	/// Identifier for more types; paired with the key "CmdKeyMoreTypes".
	/// </summary>
	public const string MoreTypesId = "MoreTypes";

	/// <summary>
	/// Identifier for ordering role properties; paired with the key
	/// "CmdKeyDiagramOrderRoleProperties".
	/// </summary>
	public const string DiagramOrderRolePropertiesId = "DiagramOrderRoleProperties";

	/// <summary>
	/// Identifier of the mini toolbar action; paired with the key "CmdKeyDiagramMiniToolBarAction".
	/// </summary>
	public const string DiagramMiniToolBarActionId = "DiagramMiniToolBarAction";

	/// <summary>
	/// Identifier of the display options command; paired with the key "CmdKeyDisplayOptions".
	/// </summary>
	public const string DisplayOptionsId = "DisplayOptions";

	/// <summary>
	/// First of the DiaDebug identifiers; each follows the same rule, with the key being "CmdKey"
	/// plus the identifier text.
	/// </summary>
	public const string DiaDebugSysInfoId = "DiaDebugSysInfo";

	/// <summary>
	/// DiaDebug diagram info; paired with the key "CmdKeyDiaDebugDiaInfo".
	/// </summary>
	public const string DiaDebugDiaInfoId = "DiaDebugDiaInfo";

	/// <summary>
	/// DiaDebug all edges; paired with the key "CmdKeyDiaDebugAllEdges".
	/// </summary>
	public const string DiaDebugAllEdgesId = "DiaDebugAllEdges";

	/// <summary>
	/// DiaDebug all nodes; paired with the key "CmdKeyDiaDebugAllNodes".
	/// </summary>
	public const string DiaDebugAllNodesId = "DiaDebugAllNodes";

	/// <summary>
	/// DiaDebug all elements; paired with the key "CmdKeyDiaDebugAllElements".
	/// </summary>
	public const string DiaDebugAllElementsId = "DiaDebugAllElements";

	/// <summary>
	/// DiaDebug selected elements; paired with the key "CmdKeyDiaDebugSelElements".
	/// </summary>
	public const string DiaDebugSelElementsId = "DiaDebugSelElements";

	/// <summary>
	/// DiaDebug diagram contents; paired with the key "CmdKeyDiaDebugDiaContents".
	/// </summary>
	public const string DiaDebugDiaContentsId = "DiaDebugDiaContents";

	/// <summary>
	/// DiaDebug refresh; this is distinct from RefreshId and uses the key
	/// "CmdKeyDiaDebugDiaRefresh".
	/// </summary>
	public const string DiaDebugDiaRefreshId = "DiaDebugDiaRefresh";

	/// <summary>
	/// DiaDebug undo; this is distinct from UndoId and uses the key "CmdKeyDiaDebugDiaUndo".
	/// </summary>
	public const string DiaDebugDiaUndoId = "DiaDebugDiaUndo";

	/// <summary>
	/// DiaDebug redo; this is distinct from RedoId and uses the key "CmdKeyDiaDebugDiaRedo".
	/// </summary>
	public const string DiaDebugDiaRedoId = "DiaDebugDiaRedo";

	/// <summary>
	/// On half of the image map pair; paired with the key "CmdKeyDiaDebugImageMapsOn".
	/// </summary>
	public const string DiaDebugImageMapsOnId = "DiaDebugImageMapsOn";

	/// <summary>
	/// Off half of the image map pair; paired with the key "CmdKeyDiaDebugImageMapsOff".
	/// </summary>
	public const string DiaDebugImageMapsOffId = "DiaDebugImageMapsOff";

	/// <summary>
	/// DiaDebug view Chen; paired with the key "CmdKeyDiaDebugViewChen".
	/// </summary>
	public const string DiaDebugViewChenId = "DiaDebugViewChen";

	/// <summary>
	/// DiaDebug view DSA; paired with the key "CmdKeyDiaDebugViewDSA".
	/// </summary>
	public const string DiaDebugViewDSAId = "DiaDebugViewDSA";

	/// <summary>
	/// DiaDebug view JM; paired with the key "CmdKeyDiaDebugViewJM".
	/// </summary>
	public const string DiaDebugViewJMId = "DiaDebugViewJM";

	/// <summary>
	/// DiaDebug view SERM; paired with the key "CmdKeyDiaDebugViewSERM".
	/// </summary>
	public const string DiaDebugViewSERMId = "DiaDebugViewSERM";

	/// <summary>
	/// DiaDebug view UML; paired with the key "CmdKeyDiaDebugViewUML".
	/// </summary>
	public const string DiaDebugViewUMLId = "DiaDebugViewUML";

	/// <summary>
	/// Numbered debug slot 1; the digit is part of both the identifier and the key
	/// "CmdKeyDiaDebug1".
	/// </summary>
	public const string DiaDebug1Id = "DiaDebug1";

	/// <summary>
	/// Numbered debug slot 2; paired with the key "CmdKeyDiaDebug2".
	/// </summary>
	public const string DiaDebug2Id = "DiaDebug2";

	/// <summary>
	/// Numbered debug slot 3; paired with the key "CmdKeyDiaDebug3".
	/// </summary>
	public const string DiaDebug3Id = "DiaDebug3";

	/// <summary>
	/// Numbered debug slot 4; paired with the key "CmdKeyDiaDebug4".
	/// </summary>
	public const string DiaDebug4Id = "DiaDebug4";

	/// <summary>
	/// Left member of a left/right jump pair; each of the three DiaDiff pairs has one identifier
	/// per side.
	/// </summary>
	public const string DiaDiffJumpDiagramLeftId = "DiaDiffJumpDiagramLeft";

	/// <summary>
	/// Right member of the diagram jump pair; paired with the key "CmdKeyDiaDiffJumpDiagramRight".
	/// </summary>
	public const string DiaDiffJumpDiagramRightId = "DiaDiffJumpDiagramRight";

	/// <summary>
	/// Left member of the element jump pair; paired with the key "CmdKeyDiaDiffJumpElementLeft".
	/// </summary>
	public const string DiaDiffJumpElementLeftId = "DiaDiffJumpElementLeft";

	/// <summary>
	/// Right member of the element jump pair; paired with the key "CmdKeyDiaDiffJumpElementRight".
	/// </summary>
	public const string DiaDiffJumpElementRightId = "DiaDiffJumpElementRight";

	/// <summary>
	/// Left member of the compare jump pair; paired with the key "CmdKeyDiaDiffJumpCompareLeft".
	/// </summary>
	public const string DiaDiffJumpCompareLeftId = "DiaDiffJumpCompareLeft";

	/// <summary>
	/// Right member of the compare jump pair; paired with the key "CmdKeyDiaDiffJumpCompareRight".
	/// </summary>
	public const string DiaDiffJumpCompareRightId = "DiaDiffJumpCompareRight";

	/// <summary>
	/// Converts to a node with compartments; paired with the key "CmdKeyToNodeWithCompartments".
	/// </summary>
	public const string ToNodeWithCompartmentsId = "ToNodeWithCompartments";

	/// <summary>
	/// Converts to a node with nodes content; paired with the key "CmdKeyToNodeWithNodesContent".
	/// </summary>
	public const string ToNodeWithNodesContentId = "ToNodeWithNodesContent";
	
	/// <summary>
	/// The value is spelled "Repesentation", and the key "CmdKeyCopyDiagramRepesentation" uses the
	/// same spelling, so changing one spelling breaks the lookup.
	/// </summary>
	public const string CopyDiagramRepesentationId = "CopyDiagramRepesentation";

	/// <summary>
	/// Uses the same "Repesentation" spelling as the copy identifier; paired with the key
	/// "CmdKeyPasteDiagramRepesentation".
	/// </summary>
	public const string PasteDiagramRepesentationId = "PasteDiagramRepesentation";

	/// <summary>
	/// Brings the selected element to front.
	/// </summary>
	public const string ElementToForegroundId = "ElementToForeground";

	/// <summary>
	/// Sends the selected element to back.
	/// </summary>
	public const string ElementToBackgroundId = "ElementToBackground";

	/// <summary>
	/// Sets the opacity of the selected element.
	/// </summary>
	public const string ElementOpacityId = "ElementOpacity";

	/// <summary>
	/// Displays the attachment as node.
	/// </summary>
	public const string AttachmentDisplayAsNodeId = "AttachmentDisplayAsNode";

	/// <summary>
	/// Displays the attachment as picture.
	/// </summary>
	public const string AttachmentDisplayAsPictureId = "AttachmentDisplayAsPicture";

	/// <summary>
	/// Aligns the text of the selected nodes left.
	/// </summary>
	public const string NodeTextAlignLeftId = "NodeTextAlignLeft";

	/// <summary>
	/// Aligns the text of the selected nodes horizontally centered.
	/// </summary>
	public const string NodeTextAlignHorCenterId = "NodeTextAlignHorCenter";

	/// <summary>
	/// Aligns the text of the selected nodes right.
	/// </summary>
	public const string NodeTextAlignRightId = "NodeTextAlignRight";

	/// <summary>
	/// Aligns the text of the selected nodes top.
	/// </summary>
	public const string NodeTextAlignTopId = "NodeTextAlignTop";

	/// <summary>
	/// Aligns the text of the selected nodes vertically centered.
	/// </summary>
	public const string NodeTextAlignVerCenterId = "NodeTextAlignVerCenter";

	/// <summary>
	/// Aligns the text of the selected nodes bottom.
	/// </summary>
	public const string NodeTextAlignBottomId = "NodeTextAlignBottom";

	/// <summary>
	/// Aligns the text of the selected nodes left and top.
	/// </summary>
	public const string NodeTextAlignLeftTopId = "NodeTextAlignLeftTop";

	/// <summary>
	/// Aligns the text of the selected nodes left and vertically centered.
	/// </summary>
	public const string NodeTextAlignLeftCenterId = "NodeTextAlignLeftCenter";

	/// <summary>
	/// Aligns the text of the selected nodes left and bottom.
	/// </summary>
	public const string NodeTextAlignLeftBottomId = "NodeTextAlignLeftBottom";

	/// <summary>
	/// Aligns the text of the selected nodes horizontally and vertically centered to top.
	/// </summary>
	public const string NodeTextAlignCenterTopId = "NodeTextAlignCenterTop";

	/// <summary>
	/// Aligns the text of the selected nodes horizontally and vertically centered.
	/// </summary>
	public const string NodeTextAlignCenterCenterId = "NodeTextAlignCenterCenter";

	/// <summary>
	/// Aligns the text of the selected nodes horizontally and vertically centered to bottom.
	/// </summary>
	public const string NodeTextAlignCenterBottomId = "NodeTextAlignCenterBottom";

	/// <summary>
	/// Aligns the text of the selected nodes right and top.
	/// </summary>
	public const string NodeTextAlignRightTopId = "NodeTextAlignRightTop";

	/// <summary>
	/// Aligns the text of the selected nodes right and vertically centered.
	/// </summary>
	public const string NodeTextAlignRightCenterId = "NodeTextAlignRightCenter";

	/// <summary>
	/// Aligns the text of the selected nodes right and bottom.
	/// </summary>
	public const string NodeTextAlignRightBottomId = "NodeTextAlignRightBottom";

	# region diff

	/// <summary>
	/// First identifier of the diff region; every identifier here, and its "CmdKey"-prefixed key,
	/// starts with "Diff".
	/// </summary>
	public const string DiffAddRootElementsId = "DiffAddRootElements";

	/// <summary>
	/// Identifier for assigning file types; paired with the key "CmdKeyDiffAssignFileTypes".
	/// </summary>
	public const string DiffAssignFileTypesId = "DiffAssignFileTypes";

	/// <summary>
	/// Identifier of diff compare; paired with the key "CmdKeyDiffCompare".
	/// </summary>
	public const string DiffCompareId = "DiffCompare";

	/// <summary>
	/// Identifier of the compare configuration; paired with the key
	/// "CmdKeyDiffCompareConfiguration".
	/// </summary>
	public const string DiffCompareConfigurationId = "DiffCompareConfiguration";

	/// <summary>
	/// Identifier for comparing model content; paired with the key "CmdKeyDiffCompareModelContent".
	/// </summary>
	public const string DiffCompareModelContentId = "DiffCompareModelContent";

	/// <summary>
	/// Activate diff mode.
	/// </summary>
	public const string DiffModeDiffId = "DiffModeDiff";

	/// <summary>
	/// Activate merge mode.
	/// </summary>
	public const string DiffModeMergeId = "DiffModeMerge";

	/// <summary>
	/// Identifier of the filter dialog; the DiffFilter identifiers that follow each select one
	/// filter criterion.
	/// </summary>
	public const string DiffFilterDlgId = "DiffFilterDlg";

	/// <summary>
	/// Identifier for refreshing the filter; paired with the key "CmdKeyDiffFilterRefresh".
	/// </summary>
	public const string DiffFilterRefreshId = "DiffFilterRefresh";

	/// <summary>
	/// Equal filter; paired with the key "CmdKeyDiffFilterEqual".
	/// </summary>
	public const string DiffFilterEqualId = "DiffFilterEqual";

	/// <summary>
	/// Not-equal filter; paired with the key "CmdKeyDiffFilterNotEqual".
	/// </summary>
	public const string DiffFilterNotEqualId = "DiffFilterNotEqual";

	/// <summary>
	/// Left filter; paired with the key "CmdKeyDiffFilterLeft".
	/// </summary>
	public const string DiffFilterLeftId = "DiffFilterLeft";

	/// <summary>
	/// Right filter; paired with the key "CmdKeyDiffFilterRight".
	/// </summary>
	public const string DiffFilterRightId = "DiffFilterRight";

	/// <summary>
	/// Unresolved filter; paired with the key "CmdKeyDiffFilterUnresolved".
	/// </summary>
	public const string DiffFilterUnresolvedId = "DiffFilterUnresolved";

	/// <summary>
	/// Resolved filter; paired with the key "CmdKeyDiffFilterResolved".
	/// </summary>
	public const string DiffFilterResolvedId = "DiffFilterResolved";

	/// <summary>
	/// To-create filter; paired with the key "CmdKeyDiffFilterToCreate".
	/// </summary>
	public const string DiffFilterToCreateId = "DiffFilterToCreate";

	/// <summary>
	/// To-delete filter; paired with the key "CmdKeyDiffFilterToDelete".
	/// </summary>
	public const string DiffFilterToDeleteId = "DiffFilterToDelete";

	/// <summary>
	/// Modified filter; paired with the key "CmdKeyDiffFilterModified".
	/// </summary>
	public const string DiffFilterModifiedId = "DiffFilterModified";

	/// <summary>
	/// Property-modified filter; paired with the key "CmdKeyDiffFilterPropModified".
	/// </summary>
	public const string DiffFilterPropModifiedId = "DiffFilterPropModified";

	/// <summary>
	/// Property-only-left-or-right filter; paired with the key
	/// "CmdKeyDiffFilterPropOnlyLeftOrRight".
	/// </summary>
	public const string DiffFilterPropOnlyLeftOrRightId = "DiffFilterPropOnlyLeftOrRight";

	/// <summary>
	/// Warning filter; paired with the key "CmdKeyDiffFilterWarning".
	/// </summary>
	public const string DiffFilterWarningId = "DiffFilterWarning";

	/// <summary>
	/// Diff-side DDL export, distinct from DdlExportId; paired with the key "CmdKeyDiffExportDdl".
	/// </summary>
	public const string DiffExportDdlId = "DiffExportDdl";

	/// <summary>
	/// Diff preset loading, distinct from MapLoadPresetId; paired with the key
	/// "CmdKeyDiffLoadPreset".
	/// </summary>
	public const string DiffLoadPresetId = "DiffLoadPreset";

	/// <summary>
	/// Identifier for opening the diff window; paired with the key "CmdKeyDiffOpenWindow".
	/// </summary>
	public const string DiffOpenWindowId = "DiffOpenWindow";

	/// <summary>
	/// Shows search field.
	/// </summary>
	public const string DiffSearchInTreeId = "DiffSearchInTree";

	/// <summary>
	/// Identifier for matching all UUIDs; paired with the key "CmdKeyDiffMatchAllUuids".
	/// </summary>
	public const string DiffMatchAllUuidsId = "DiffMatchAllUuids";

	/// <summary>
	/// Identifier for setting the right model element; paired with the key
	/// "CmdKeyDiffSetRightModelElement".
	/// </summary>
	public const string DiffSetRightModelElementId = "DiffSetRightModelElement";

	/// <summary>
	/// Identifier for showing all; paired with the key "CmdKeyDiffShowAll".
	/// </summary>
	public const string DiffShowAllId = "DiffShowAll";

	/// <summary>
	/// Diff-tree collapse, distinct from DiagramCollapseAllId; paired with the key
	/// "CmdKeyDiffCollapseAll".
	/// </summary>
	public const string DiffCollapseAllId = "DiffCollapseAll";

	/// <summary>
	/// Hides the selected node in the tree.
	/// </summary>
	public const string DiffHideNodeId = "DiffHideNode";

	/// <summary>
	/// Hides this description; paired with the key "CmdKeyDiffHideThisDescription".
	/// </summary>
	public const string DiffHideThisDescriptionId = "DiffHideThisDescription";

	/// <summary>
	/// Hides properties; paired with the key "CmdKeyDiffHideProp".
	/// </summary>
	public const string DiffHidePropId = "DiffHideProp";

	/// <summary>
	/// Hides descriptions; paired with the key "CmdKeyDiffHideDesc".
	/// </summary>
	public const string DiffHideDescId = "DiffHideDesc";

	/// <summary>
	/// Hides element properties; paired with the key "CmdKeyDiffHideElProp".
	/// </summary>
	public const string DiffHideElPropId = "DiffHideElProp";

	/// <summary>
	/// Hides element descriptions; paired with the key "CmdKeyDiffHideElDesc".
	/// </summary>
	public const string DiffHideElDescId = "DiffHideElDesc";

	/// <summary>
	/// Shows the text diff; paired with the key "CmdKeyDiffShowTextDiff".
	/// </summary>
	public const string DiffShowTextDiffId = "DiffShowTextDiff";

	/// <summary>
	/// Connect half of the connect/disconnect pair; paired with the key "CmdKeyDiffConnect".
	/// </summary>
	public const string DiffConnectId = "DiffConnect";

	/// <summary>
	/// Disconnect half of the connect/disconnect pair; paired with the key "CmdKeyDiffDisconnect".
	/// </summary>
	public const string DiffDisconnectId = "DiffDisconnect";

	/// <summary>
	/// Jumps to the right owner; paired with the key "CmdKeyDiffJumpToRightOwner".
	/// </summary>
	public const string DiffJumpToRightOwnerId = "DiffJumpToRightOwner";

	/// <summary>
	/// Jumps to the right model; paired with the key "CmdKeyDiffJumpToRightModel".
	/// </summary>
	public const string DiffJumpToRightModelId = "DiffJumpToRightModel";

	/// <summary>
	/// Jumps to the right model reference; paired with the key "CmdKeyDiffJumpToRightModelRef".
	/// </summary>
	public const string DiffJumpToRightModelRefId = "DiffJumpToRightModelRef";

	/// <summary>
	/// "Mergeable" is spelled here with the "e", unlike DiffDeselectNotMergablesId; each key keeps
	/// its own spelling.
	/// </summary>
	public const string DiffFilterNotMergeableId = "DiffFilterNotMergeable";

	/// <summary>
	/// Take-this group; paired with the key "CmdKeyDiffTreeTakeThisGroup".
	/// </summary>
	public const string DiffTreeTakeThisGroupId = "DiffTreeTakeThisGroup";

	/// <summary>
	/// Take-this select all; paired with the key "CmdKeyDiffTreeTakeThisSelectAll".
	/// </summary>
	public const string DiffTreeTakeThisSelectAllId = "DiffTreeTakeThisSelectAll";

	/// <summary>
	/// Take-this deselect all; paired with the key "CmdKeyDiffTreeTakeThisDeselectAll".
	/// </summary>
	public const string DiffTreeTakeThisDeselectAllId = "DiffTreeTakeThisDeselectAll";

	/// <summary>
	/// Branch-level select all; paired with the key "CmdKeyDiffTreeTakeThisBranchSelectAll".
	/// </summary>
	public const string DiffTreeTakeThisBranchSelectAllId = "DiffTreeTakeThisBranchSelectAll";

	/// <summary>
	/// Branch-level deselect all; paired with the key "CmdKeyDiffTreeTakeThisBranchDeselectAll".
	/// </summary>
	public const string DiffTreeTakeThisBranchDeselectAllId = "DiffTreeTakeThisBranchDeselectAll";

	/// <summary>
	/// Merge to left; paired with the key "CmdKeyDiffMergeToLeft".
	/// </summary>
	public const string DiffMergeToLeftId = "DiffMergeToLeft";

	/// <summary>
	/// Hides the element type; paired with the key "CmdKeyDiffHideElementType".
	/// </summary>
	public const string DiffHideElementTypeId = "DiffHideElementType";

	/// <summary>
	/// Hides the MM text value; paired with the key "CmdKeyDiffHideMMTextValue".
	/// </summary>
	public const string DiffHideMMTextValueId = "DiffHideMMTextValue";

	/// <summary>
	/// Hides the stereotype; paired with the key "CmdKeyDiffHideStereotype".
	/// </summary>
	public const string DiffHideStereotypeId = "DiffHideStereotype";

	/// <summary>
	/// Merges all; paired with the key "CmdKeyDiffMergeAll".
	/// </summary>
	public const string DiffMergeAllId = "DiffMergeAll";

	/// <summary>
	/// Cancels the diff; paired with the key "CmdKeyDiffCancel".
	/// </summary>
	public const string DiffCancelId = "DiffCancel";

	/// <summary>
	/// Identifier of the merge log; paired with the key "CmdKeyDiffMergeLog".
	/// </summary>
	public const string DiffMergeLogId = "DiffMergeLog";

	/// <summary>
	/// The merge debug identifiers come in referenced/referencer pairs; this one sends referenced
	/// items to the result region.
	/// </summary>
	public const string DiffMergeDebugAllReferencedToResultRegionId = "DiffMergeDebugAllReferencedToResultRegion";

	/// <summary>
	/// Selects all referenced items; paired with the key "CmdKeyDiffMergeDebugSelectAllReferenced".
	/// </summary>
	public const string DiffMergeDebugSelectAllReferencedId = "DiffMergeDebugSelectAllReferenced";

	/// <summary>
	/// Sends referencer items to the result region; paired with the key
	/// "CmdKeyDiffMergeDebugAllReferencerToResultRegion".
	/// </summary>
	public const string DiffMergeDebugAllReferencerToResultRegionId = "DiffMergeDebugAllReferencerToResultRegion";

	/// <summary>
	/// Selects all referencer items; paired with the key "CmdKeyDiffMergeDebugSelectAllReferencer".
	/// </summary>
	public const string DiffMergeDebugSelectAllReferencerId = "DiffMergeDebugSelectAllReferencer";

	/// <summary>
	/// Shows the left argument diff node; paired with the key
	/// "CmdKeyDiffMergeDebugShowArgDiffNodeLeft".
	/// </summary>
	public const string DiffMergeDebugShowArgDiffNodeLeftId = "DiffMergeDebugShowArgDiffNodeLeft";

	/// <summary>
	/// Shows the right argument diff node; paired with the key
	/// "CmdKeyDiffMergeDebugShowArgDiffNodeRight".
	/// </summary>
	public const string DiffMergeDebugShowArgDiffNodeRightId = "DiffMergeDebugShowArgDiffNodeRight";

	/// <summary>
	/// Uses the "Mergables" spelling, and the key "CmdKeyDiffDeselectNotMergables" must match it
	/// exactly.
	/// </summary>
	public const string DiffDeselectNotMergablesId = "DiffDeselectNotMergables";

	/// <summary>
	/// Expands root elements; paired with the key "CmdKeyDiffExpandRootElements".
	/// </summary>
	public const string DiffExpandRootElementsId = "DiffExpandRootElements";

	/// <summary>
	/// Counterpart of DiffAddRootElementsId; paired with the key "CmdKeyDiffRemoveRootElements".
	/// </summary>
	public const string DiffRemoveRootElementsId = "DiffRemoveRootElements";

	/// <summary>
	/// Resolves a conflict; paired with the key "CmdKeyDiffResolveConflict".
	/// </summary>
	public const string DiffResolveConflictId = "DiffResolveConflict";

	/// <summary>
	/// Left change-set selection; it has a matching right-side identifier.
	/// </summary>
	public const string DiffSelectChangeSetsLeftId = "DiffSelectChangeSetsLeft";

	/// <summary>
	/// Right change-set selection; paired with the key "CmdKeyDiffSelectChangeSetsRight".
	/// </summary>
	public const string DiffSelectChangeSetsRightId = "DiffSelectChangeSetsRight";

	/// <summary>
	/// Left search selection; paired with the key "CmdKeyDiffSelectSearchesLeft".
	/// </summary>
	public const string DiffSelectSearchesLeftId = "DiffSelectSearchesLeft";

	/// <summary>
	/// Right search selection; paired with the key "CmdKeyDiffSelectSearchesRight".
	/// </summary>
	public const string DiffSelectSearchesRightId = "DiffSelectSearchesRight";

	/// <summary>
	/// Selects a section; paired with the key "CmdKeyDiffSelectSection".
	/// </summary>
	public const string DiffSelectSectionId = "DiffSelectSection";

	/// <summary>
	/// Shows conflicts; paired with the key "CmdKeyDiffShowConflict".
	/// </summary>
	public const string DiffShowConflictId = "DiffShowConflict";

	/// <summary>
	/// Shows warnings; paired with the key "CmdKeyDiffShowWarning".
	/// </summary>
	public const string DiffShowWarningId = "DiffShowWarning";

	/// <summary>
	/// Shows creations; paired with the key "CmdKeyDiffShowCreate".
	/// </summary>
	public const string DiffShowCreateId = "DiffShowCreate";

	/// <summary>
	/// Shows deletions; paired with the key "CmdKeyDiffShowDelete".
	/// </summary>
	public const string DiffShowDeleteId = "DiffShowDelete";

	/// <summary>
	/// Shows changes; paired with the key "CmdKeyDiffShowChange".
	/// </summary>
	public const string DiffShowChangeId = "DiffShowChange";

	/// <summary>
	/// Identifier of the reference time command; paired with the key "CmdKeyDiffRefTime".
	/// </summary>
	public const string DiffRefTimeId = "DiffRefTime";

	# endregion diff

	/// <summary>
	/// Adds a dependency; paired with the key "CmdKeyAddDependency".
	/// </summary>
	public const string AddDependencyId = "AddDependency";

	/// <summary>
	/// Adjusts the combined view; paired with the key "CmdKeyAdjustCombinedView".
	/// </summary>
	public const string AdjustCombinedViewId = "AdjustCombinedView";

	/// <summary>
	/// Admin login; the login and logout identifiers coexist with the toggle identifier below.
	/// </summary>
	public const string AdminLoginId = "AdminLogin";

	/// <summary>
	/// Admin logout; paired with the key "CmdKeyAdminLogout".
	/// </summary>
	public const string AdminLogoutId = "AdminLogout";

	/// <summary>
	/// Admin login toggle; paired with the key "CmdKeyAdminToggleLogin".
	/// </summary>
	public const string AdminToggleLoginId = "AdminToggleLogin";

	/// <summary>
	/// Edits ApplConf; paired with the key "CmdKeyApplConfEdit".
	/// </summary>
	public const string ApplConfEditId = "ApplConfEdit";

	/// <summary>
	/// Displays the attachment of selected element if one exists.
	/// </summary>
	public const string AttachmentId = "Attachment";

	/// <summary>
	/// Exports an attachment to a file; paired with the key "CmdKeyAttachmentExportToFile".
	/// </summary>
	public const string AttachmentExportToFileId = "AttachmentExportToFile";

	/// <summary>
	/// Asks to import a file as attachment into the selected element.
	/// </summary>
	public const string AttachmentImportId = "AttachmentImport";

	/// <summary>
	/// Asks to import a file as new version of an existing attachment into the selected element.
	/// </summary>
	public const string AttachmentReplaceId = "AttachmentReplace";

	/// <summary>
	/// Continues a previously stopped search.
	/// </summary>
	public const string BookmarkId = "Bookmark";

	/// <summary>
	/// Removes bookmarks; paired with the key "CmdKeyBookmarksRemove".
	/// </summary>
	public const string BookmarksRemoveId = "BookmarksRemove";

	/// <summary>
	/// Removes all bookmarks; paired with the key "CmdKeyBookmarksRemoveAll".
	/// </summary>
	public const string BookmarksRemoveAllId = "BookmarksRemoveAll";

	/// <summary>
	/// Displays a dialog to change the default password, to set/remove a password or to set/remove masterpassword.
	/// </summary>
	public const string ChangePasswordId = "ChangePassword";

	/// <summary>
	/// Collapses children; paired with the key "CmdKeyChildrenCollapse".
	/// </summary>
	public const string ChildrenCollapseId = "ChildrenCollapse";

	/// <summary>
	/// Expands children; paired with the key "CmdKeyChildrenExpand".
	/// </summary>
	public const string ChildrenExpandId = "ChildrenExpand";

	/// <summary>
	/// CS details adopt-as-standard; it mirrors PrcTblAdoptAsStandardId for a different view.
	/// </summary>
	public const string CSDetailsAdoptAsStandardId = "CSDetailsAdoptAsStandard";

	/// <summary>
	/// CS details restore-standard; paired with the key "CmdKeyCSDetailsRestoreStandard".
	/// </summary>
	public const string CSDetailsRestoreStandardId = "CSDetailsRestoreStandard";

	/// <summary>
	/// Shows a CS operation; paired with the key "CmdKeyCSShowOperation".
	/// </summary>
	public const string CSShowOperationId = "CSShowOperation";

	/// <summary>
	/// Opens an editor to create a new changeset containing all selected operations.
	/// </summary>
	public const string CSOperationsToNewChangesetId = "CSOperationsToNewChangeset";

	/// <summary>
	/// Active-changeset counterpart of CSOperationsToNewChangesetId; paired with the key
	/// "CmdKeyCSOperationsToActiveChangeset".
	/// </summary>
	public const string CSOperationsToActiveChangesetId = "CSOperationsToActiveChangeset";

	/// <summary>
	/// Opens an editor to create a new changeset containing all selected changesets.
	/// </summary>
	public const string ChangeSetJoinId = "ChangeSetJoin";

	/// <summary>
	/// Modifies a change set; paired with the key "CmdKeyModifyChangeSet".
	/// </summary>
	public const string ModifyChangeSetId = "ModifyChangeSet";

	/// <summary>
	/// Compares the current model with another model or another model version.
	/// </summary>
	public const string CompareModelsId = "CompareModels";

	/// <summary>
	/// Opens a dialog containing selectable options for completely synchronizing two repositories.
	/// </summary>
	public const string CompletelySynchronizeThisId = "CompletelySynchronizeThis";

	/// <summary>
	/// Opens a dialog for setting and evaluating properties.
	/// </summary>
	public const string ConfigCreatePropertyId = "ConfigCreateProperty";

	/// <summary>
	/// Configures change sets; paired with the key "CmdKeyConfigureChangeSets".
	/// </summary>
	public const string ConfigureChangeSetsId = "ConfigureChangeSets";

	/// <summary>
	/// Copies the selected ModelTree-nodes or the selected Diagram-elements to a buffer.
	/// </summary>
	public const string CopyId = "Copy";

	/// <summary>
	/// Copies date and time of selected element to a buffer.
	/// </summary>
	public const string CopyDateAndTimeId = "CopyDateAndTime";

	/// <summary>
	/// Copies a link; paired with the key "CmdKeyCopyLink".
	/// </summary>
	public const string CopyLinkId = "CopyLink";

	/// <summary>
	/// Copies the primary doc to the clipboard; paired with the key
	/// "CmdKeyCopyPrimaryDocToClipboard".
	/// </summary>
	public const string CopyPrimaryDocToClipboardId = "CopyPrimaryDocToClipboard";

	/// <summary>
	/// Copies the complete table to a buffer.
	/// </summary>
	public const string CopyTableId = "CopyTable";

	/// <summary>
	/// Copies the selected table rows to a buffer.
	/// </summary>
	public const string CopyTableSelectedId = "CopyTableSelected";

	/// <summary>
	/// Creates a separated technical element with an identical representation.
	/// </summary>
	public const string CreateReferenceId = "CreateReference";

	/// <summary>
	/// Cut the selected ModelTree-nodes
	/// </summary>
	public const string CutId = "Cut";

	/// <summary>
	/// Toggles the active status of dynamic diagram definition that ignores upper/lower case letters.
	/// </summary>
	public const string DBCaseSensitivityId = "DBCaseSensitivity";

	/// <summary>
	/// Displays the elements in database model that do not match to any elements in the entity-relationship model.
	/// </summary>
	public const string DBDisplayAllElementsInTargetDBModelId = "DBDisplayAllElementsInTargetDBModel";

	/// <summary>
	/// First DBMan identifier; all of them use the "DBMan" prefix, and so do their keys.
	/// </summary>
	public const string DBManSelectId = "DBManSelect";

	/// <summary>
	/// DBMan config; paired with the key "CmdKeyDBManConfig".
	/// </summary>
	public const string DBManConfigId = "DBManConfig";

	/// <summary>
	/// DBMan refresh source; paired with the key "CmdKeyDBManRefreshSource".
	/// </summary>
	public const string DBManRefreshSourceId = "DBManRefreshSource";

	/// <summary>
	/// DBMan new; paired with the key "CmdKeyDBManNew".
	/// </summary>
	public const string DBManNewId = "DBManNew";

	/// <summary>
	/// DBMan replace; paired with the key "CmdKeyDBManReplace".
	/// </summary>
	public const string DBManReplaceId = "DBManReplace";

	/// <summary>
	/// DBMan DDL, with the "DDL" capitals that also appear in the key "CmdKeyDBManDDL".
	/// </summary>
	public const string DBManDDLId = "DBManDDL";

	/// <summary>
	/// DBMan diff; paired with the key "CmdKeyDBManDiff".
	/// </summary>
	public const string DBManDiffId = "DBManDiff";

	/// <summary>
	/// DBMan DDL export; paired with the key "CmdKeyDBManDDLExport".
	/// </summary>
	public const string DBManDDLExportId = "DBManDDLExport";

	/// <summary>
	/// Uses "Ddl" casing, unlike the DBMan "DDL" identifiers; the key is "CmdKeyDdlExport".
	/// </summary>
	public const string DdlExportId = "DdlExport";

	/// <summary>
	/// Extended DDL export; paired with the key "CmdKeyDdlExportExt".
	/// </summary>
	public const string DdlExportExtId = "DdlExportExt";

	/// <summary>
	/// DDL import; paired with the key "CmdKeyDdlImport".
	/// </summary>
	public const string DdlImportId = "DdlImport";

	/// <summary>
	/// Deletes selected element from model.
	/// </summary>
	public const string DeleteId = "Delete";

	/// <summary>
	/// Deletes change sets; paired with the key "CmdKeyDeleteChangeSets".
	/// </summary>
	public const string DeleteChangeSetsId = "DeleteChangeSets";

	/// <summary>
	/// Incoming dependency matrix; paired with the key "CmdKeyDepMatrixIn".
	/// </summary>
	public const string DepMatrixInId = "DepMatrixIn";

	/// <summary>
	/// Outgoing dependency matrix; paired with the key "CmdKeyDepMatrixOut".
	/// </summary>
	public const string DepMatrixOutId = "DepMatrixOut";

	/// <summary>
	/// DepMapping ERDB; paired with the key "CmdKeyDepMappingERDB".
	/// </summary>
	public const string DepMappingERDBId = "DepMappingERDB";

	/// <summary>
	/// Creates test data items to the decision table.
	/// </summary>
	public const string DmnTestDataTemplateId = "DmnTestDataTemplate";

	/// <summary>
	/// Adjusts variable and Hit Policy of the decision table to match the rule or test data table.
	/// </summary>
	public const string DmnTestDataAdjustId = "DmnTestDataAdjust";

	/// <summary>
	/// Verifies the decision table.
	/// </summary>
	public const string DmnVerifyId = "DmnVerify";

	/// <summary>
	/// Opens a dialog to determine the simulation method of the decision table.
	/// </summary>
	public const string DmnConfigSimulationId = "DmnConfigSimulation";

	/// <summary>
	/// Has a registry key like every other identifier: "CmdKeyDummy".
	/// </summary>
	public const string DummyId = "Dummy";

	/// <summary>
	/// Duplicates an element; paired with the key "CmdKeyDuplicateElement".
	/// </summary>
	public const string DuplicateElementId = "DuplicateElement";

	/// <summary>
	/// Duplicates a node; paired with the key "CmdKeyDuplicateNode".
	/// </summary>
	public const string DuplicateNodeId = "DuplicateNode";

	/// <summary>
	/// Determines complete edges and node representations for entity relationship model.
	/// </summary>
	public const string DBViewCompleteId = "DBViewComplete";

	/// <summary>
	/// Determines complete edges and node representations for query model.
	/// </summary>
	public const string ERViewCompleteId = "ERViewComplete";

	/// <summary>
	/// Edits a declaration; paired with the key "CmdKeyEditDeclaration".
	/// </summary>
	public const string EditDeclarationId = "EditDeclaration";

	/// <summary>
	/// Closes the programm.
	/// </summary>
	public const string ExitId = "Exit";

	/// <summary>
	/// Opens all model tree nodes.
	/// </summary>
	public const string ExpandAllNodesId = "ExpandAllNodes";

	/// <summary>
	/// Closes all model tree nodes.
	/// </summary>
	public const string CollapseAllNodesId = "CollapseAllNodes";

	/// <summary>
	/// Exports a file; the recursive variant follows.
	/// </summary>
	public const string ExportFileId = "ExportFile";

	/// <summary>
	/// Recursive file export; paired with the key "CmdKeyExportFileRecursive".
	/// </summary>
	public const string ExportFileRecursiveId = "ExportFileRecursive";

	/// <summary>
	/// Exports a local model; paired with the key "CmdKeyExportLocalModel".
	/// </summary>
	public const string ExportLocalModelId = "ExportLocalModel";

	/// <summary>
	/// Exports all dynamic diagrams of the current repository that use the given template as definition.
	/// </summary>
	public const string ExportTemplateId = "ExportTemplate";

	/// <summary>
	/// exports the current repository to a model file
	/// </summary>
	public const string ExportRepositoryId = "ExportRepository";

	/// <summary>
	/// Exports to Excel; paired with the key "CmdKeyExportToExcel".
	/// </summary>
	public const string ExportToExcelId = "ExportToExcel";

	/// <summary>
	/// Diff export to Excel; paired with the key "CmdKeyExportDiffToExcel".
	/// </summary>
	public const string ExportDiffToExcelId = "ExportDiffToExcel";

	/// <summary>
	/// Generic find, distinct from EditFindPatternId and TblFindInTableId; its key is "CmdKeyFind".
	/// </summary>
	public const string FindId = "Find";

	/// <summary>
	/// Finds diagrams with annotations; paired with the key "CmdKeyFindDiagramsWithAnnotations".
	/// </summary>
	public const string FindDiagramsWithAnnotationsId = "FindDiagramsWithAnnotations";

	/// <summary>
	/// Finds elements without a translation; paired with the key
	/// "CmdKeyFindModelElementsWithoutTranslation".
	/// </summary>
	public const string FindModelElementsWithoutTranslationId = "FindModelElementsWithoutTranslation";

	/// <summary>
	/// Finds elements with a deprecated translation; paired with the key
	/// "CmdKeyFindModelElementsWithDeprecatedTranslation".
	/// </summary>
	public const string FindModelElementsWithDeprecatedTranslationId = "FindModelElementsWithDeprecatedTranslation";

	/// <summary>
	/// Finds the next match of the previously executed search that was not visited yet.
	/// </summary>
	public const string FindNextId = "FindNext";

	/// <summary>
	/// Starts the garbage collection of the SOLNONEX Innovator.
	/// </summary>
	public const string GarbageCollectionId = "GarbageCollection";

	/// <summary>
	/// Base GenDocu identifier; the suffixed variants below each have their own key.
	/// </summary>
	public const string GenDocuId = "GenDocu";

	/// <summary>
	/// GenDocu WW; paired with the key "CmdKeyGenDocuWW".
	/// </summary>
	public const string GenDocuWWId = "GenDocuWW";

	/// <summary>
	/// GenDocu XML; paired with the key "CmdKeyGenDocuXML".
	/// </summary>
	public const string GenDocuXMLId = "GenDocuXML";

	/// <summary>
	/// GenDocu PV; paired with the key "CmdKeyGenDocuPV".
	/// </summary>
	public const string GenDocuPVId = "GenDocuPV";

	/// <summary>
	/// Runs GenDocu again; paired with the key "CmdKeyGenDocuAgain".
	/// </summary>
	public const string GenDocuAgainId = "GenDocuAgain";

	/// <summary>
	/// Refreshes all panels.
	/// </summary>
	public const string GlobalRefreshId = "GlobalRefresh";

	/// <summary>
	/// Opens the content of the current helpfile.
	/// </summary>
	public const string HelpId = "Help";

	/// <summary>
	/// Hides the selected columns.
	/// </summary>
	public const string HideSelectedColumnsId = "HideSelectedColumns";

	/// <summary>
	/// Does not break lines at differently typesetted text values.
	/// </summary>
	public const string HyphenationId = "Hyphenation";

	/// <summary>
	/// Imports a file; paired with the key "CmdKeyImportFile".
	/// </summary>
	public const string ImportFileId = "ImportFile";

	/// <summary>
	/// Imports the selected template.
	/// </summary>
	public const string ImportTemplateId = "ImportTemplate";

	/// <summary>
	/// Info command, distinct from ActivateInfoId; its key is "CmdKeyInfo".
	/// </summary>
	public const string InfoId = "Info";

	/// <summary>
	/// Jumps to the default reference; paired with the key "CmdKeyJumpDefaultRef".
	/// </summary>
	public const string JumpDefaultRefId = "JumpDefaultRef";

	/// <summary>
	/// Jumps to the diagram of the selected query object.
	/// </summary>
	public const string JumpDiagramId = "JumpDiagram";

	/// <summary>
	/// Jumps to the model tree; paired with the key "CmdKeyJumpModelTree".
	/// </summary>
	public const string JumpModelTreeId = "JumpModelTree";

	/// <summary>
	/// Jumps to the model explorer; paired with the key "CmdKeyJumpModelExplorer".
	/// </summary>
	public const string JumpModelExplorerId = "JumpModelExplorer";

	/// <summary>
	/// Jump from Method-Element to the corresponding Complex-Element
	/// </summary>
	public const string JumpOtherConnectorId = "JumpOtherConnector";

	/// <summary>
	/// Jumps to references; paired with the key "CmdKeyJumpReferences".
	/// </summary>
	public const string JumpReferencesId = "JumpReferences";

	/// <summary>
	/// Jumps to the process hierarchy; paired with the key "CmdKeyJumpProcessHierarchy".
	/// </summary>
	public const string JumpProcessHierarchyId = "JumpProcessHierarchy";

	/// <summary>
	/// Jumps to the table overview of selected object type.
	/// </summary>
	public const string JumpTableId = "JumpTable";

	/// <summary>
	/// Jumps to the selected diagram in the model tree.
	/// </summary>
	public const string JumpDiagramInDiagramTreeId = "JumpDiagramInDiagramTree";

	/// <summary>
	/// Locks an item; it is paired with UnlockId, and a recursive variant follows.
	/// </summary>
	public const string LockId = "Lock";

	/// <summary>
	/// Recursive lock; its counterpart is UnlockRecursiveId.
	/// </summary>
	public const string LockRecursiveId = "LockRecursive";

	/// <summary>
	/// Logs in to another model; paired with the key "CmdKeyLoginOtherModel".
	/// </summary>
	public const string LoginOtherModelId = "LoginOtherModel";

	/// <summary>
	/// Logs out; this is distinct from AdminLogoutId.
	/// </summary>
	public const string LogoutId = "Logout";

	/// <summary>
	/// Manages the display language; paired with the key "CmdKeyManageDisplayLanguage".
	/// </summary>
	public const string ManageDisplayLanguageId = "ManageDisplayLanguage";

	/// <summary>
	/// First of the Map identifiers; computes the source.
	/// </summary>
	public const string MapCalcSourceId = "MapCalcSource";

	/// <summary>
	/// Map preset loading; this is distinct from DiffLoadPresetId.
	/// </summary>
	public const string MapLoadPresetId = "MapLoadPreset";

	/// <summary>
	/// Map preview; paired with the key "CmdKeyMapPreview".
	/// </summary>
	public const string MapPreviewId = "MapPreview";

	/// <summary>
	/// Map show all; paired with the key "CmdKeyMapShowAll".
	/// </summary>
	public const string MapShowAllId = "MapShowAll";

	/// <summary>
	/// Sets up connections for shapes of similar classes that have not been connected yet.
	/// </summary>
	public const string MapInterconnectId = "MapInterconnect";

	/// <summary>
	/// Map configuration; paired with the key "CmdKeyMapConfiguration".
	/// </summary>
	public const string MapConfigurationId = "MapConfiguration";

	/// <summary>
	/// Performs a mapping of the selected diagrams.
	/// </summary>
	public const string MapUpdateId = "MapUpdate";

	/// <summary>
	/// Updates the selected element and its connected elements.
	/// </summary>
	public const string MapUpdateChangedElementsId = "MapUpdateChangedElements";

	/// <summary>
	/// Explodes the selected merged table for metamodel
	/// </summary>
	public const string MergedTableSplitId = "MergedTableSplit";

	/// <summary>
	/// Migrates user settings; paired with the key "CmdKeyMigrateUserSettings".
	/// </summary>
	public const string MigrateUserSettingsId = "MigrateUserSettings";

	/// <summary>
	/// MiniSpec; paired with the key "CmdKeyMiniSpec".
	/// </summary>
	public const string MiniSpecId = "MiniSpec";

	/// <summary>
	/// Closes the currently opened model.
	/// </summary>
	public const string ModelCloseId = "ModelClose";

	/// <summary>
	/// Creates a local model; paired with the key "CmdKeyModelCreateLocal".
	/// </summary>
	public const string ModelCreateLocalId = "ModelCreateLocal";

	/// <summary>
	/// Opens a file dialog defining the path and file name of the new model.
	/// </summary>
	public const string ModelOpenLocalId = "ModelOpenLocal";

	/// <summary>
	/// Saves the local model; the save-as variant follows.
	/// </summary>
	public const string ModelSaveLocalId = "ModelSaveLocal";

	/// <summary>
	/// Saves the current model with a different name.
	/// </summary>
	public const string ModelSaveAsLocalId = "ModelSaveAsLocal";

	/// <summary>
	/// "ModeEdit" has no "l" and is a mode, paired with ModeViewId, not a Model identifier.
	/// </summary>
	public const string ModeEditId = "ModeEdit";

	/// <summary>
	/// Creates the initial model version; paired with the key "CmdKeyModelCreateInitialVersion".
	/// </summary>
	public const string ModelCreateInitialVersionId = "ModelCreateInitialVersion";

	/// <summary>
	/// View-mode counterpart of ModeEditId; paired with the key "CmdKeyModeView".
	/// </summary>
	public const string ModeViewId = "ModeView";

	/// <summary>
	/// Moves the selected ModelTree-node to another position in the ModelTree.
	/// </summary>
	public const string MoveId = "Move";

	/// <summary>
	/// Generic new; this is distinct from NewDiagramId and NewPackageId.
	/// </summary>
	public const string NewId = "New";

	/// <summary>
	/// Creates a new dynamic diagram.
	/// </summary>
	public const string NewDiagramId = "NewDiagram";

	/// <summary>
	/// Creates a new package element.
	/// </summary>
	public const string NewPackageId = "NewPackage";

	/// <summary>
	/// Generic open; the read-only variant has its own identifier.
	/// </summary>
	public const string OpenId = "Open";

	/// <summary>
	/// Displays the change set with the given id.
	/// </summary>
	public const string OpenChangeSetDetailsId = "OpenChangeSetDetails";

	/// <summary>
	/// Displays the history of the selected diagram element.
	/// </summary>
	public const string OpenChangeSetHistoryId = "OpenChangeSetHistory";

	/// <summary>
	/// Opens the configuration; paired with the key "CmdKeyOpenConfiguration".
	/// </summary>
	public const string OpenConfigurationId = "OpenConfiguration";

	/// <summary>
	/// Opens administration; paired with the key "CmdKeyOpenAdministration".
	/// </summary>
	public const string OpenAdministrationId = "OpenAdministration";

	/// <summary>
	/// Read-only open; paired with the key "CmdKeyOpenReadOnly".
	/// </summary>
	public const string OpenReadOnlyId = "OpenReadOnly";

	/// <summary>
	/// Opens a tabular overview about the process structure instantiating the selected diagram.
	/// </summary>
	public const string OpenProcessTableId = "OpenProcessTable";

	/// <summary>
	/// Configures the settings for model reader for some diagram types.
	/// </summary>
	public const string OpenTestSettingsId = "OpenTestSettings";

	/// <summary>
	/// Options; paired with the key "CmdKeyOptions".
	/// </summary>
	public const string OptionsId = "Options";

	/// <summary>
	/// Quick compare, distinct from CompareModelsId; its key is "CmdKeyQuickCompare".
	/// </summary>
	public const string QuickCompareId = "QuickCompare";

	/// <summary>
	/// Removes parentheses; it pairs with ParenthesesSetId.
	/// </summary>
	public const string ParenthesesRemoveId = "ParenthesesRemove";

	/// <summary>
	/// Sets parentheses; paired with the key "CmdKeyParenthesesSet".
	/// </summary>
	public const string ParenthesesSetId = "ParenthesesSet";

	/// <summary>
	/// Generic paste; PasteSingleId and PasteRefId are separate variants.
	/// </summary>
	public const string PasteId = "Paste";

	/// <summary>
	/// Pastes only direct element referenced, but no preserve no indirect referenced elements.
	/// </summary>
	public const string PasteSingleId = "PasteSingle";

	/// <summary>
	/// Pastes as reference; paired with the key "CmdKeyPasteRef".
	/// </summary>
	public const string PasteRefId = "PasteRef";

	/// <summary>
	/// Propagates to ER views; paired with the key "CmdKeyPropagateToERViews".
	/// </summary>
	public const string PropagateToERViewsId = "PropagateToERViews";

	/// <summary>
	/// Propagates to DB views; paired with the key "CmdKeyPropagateToDBViews".
	/// </summary>
	public const string PropagateToDBViewsId = "PropagateToDBViews";

	/// <summary>
	/// Reverses the last undo operation.
	/// </summary>
	public const string RedoId = "Redo";

	/// <summary>
	/// Refactors the selected element into a new structure.
	/// </summary>
	public const string RefactoringTransformId = "RefactoringTransform";

	/// <summary>
	/// Generic refresh, distinct from GlobalRefreshId; its key is "CmdKeyRefresh".
	/// </summary>
	public const string RefreshId = "Refresh";

	/// <summary>
	/// Removes an element from a list property of its owner.
	/// </summary>
	public const string RemoveFromListId = "RemoveFromList";

	/// <summary>
	/// Removes all elements that can be indirectly reached from the elements preserved to the last while visiting the supply chain.
	/// </summary>
	public const string RemoveAdditionalConnectedElementsId = "RemoveAdditionalConnectedElements";

	/// <summary>
	/// Deletes all result elements including the roots panel.
	/// </summary>
	public const string RemoveAllId = "RemoveAll";

	/// <summary>
	/// Removes all original, initial elements of the supply chain analysis.
	/// </summary>
	public const string RemoveInitialElementsId = "RemoveInitialElements";

	/// <summary>
	/// Renames an element; RenameModelId covers the model.
	/// </summary>
	public const string RenameId = "Rename";

	/// <summary>
	/// Renames the model; paired with the key "CmdKeyRenameModel".
	/// </summary>
	public const string RenameModelId = "RenameModel";

	/// <summary>
	/// Adds all successor content of an element in result region panel if the element type is of type resource.
	/// </summary>
	public const string ResultRegionAddContentId = "ResultRegionAddContent";

	/// <summary>
	/// Adds all successor content of an element in result region panel if the element type is of type resource recrusively.
	/// </summary>
	public const string ResultRegionAddContentRecursivelyId = "ResultRegionAddContentRecursively";

	/// <summary>
	/// Adds all selected elements in model tree to the result graph.
	/// </summary>
	public const string ResultRegionAddSelectionId = "ResultRegionAddSelection";

	/// <summary>
	/// Adds this element to the result region; paired with the key "CmdKeyResultRegionAddThis".
	/// </summary>
	public const string ResultRegionAddThisId = "ResultRegionAddThis";

	/// <summary>
	/// Exports the result region as CSV; the copy variant follows.
	/// </summary>
	public const string ResultRegionExportCSVId = "ResultRegionExportCSV";

	/// <summary>
	/// Copies the result region as CSV; paired with the key "CmdKeyResultRegionCopyCSV".
	/// </summary>
	public const string ResultRegionCopyCSVId = "ResultRegionCopyCSV";

	/// <summary>
	/// Adds the content of this element; paired with the key "CmdKeyResultRegionAddContentOfThis".
	/// </summary>
	public const string ResultRegionAddContentOfThisId = "ResultRegionAddContentOfThis";

	/// <summary>
	/// Saves a document; paired with the key "CmdKeySaveDocument".
	/// </summary>
	public const string SaveDocumentId = "SaveDocument";

	/// <summary>
	/// Recursively selects all diagram elements located on the current canvas.
	/// </summary>
	public const string SelectAllId = "SelectAll";

	/// <summary>
	/// Recursively selects the content of the selected element.
	/// </summary>
	public const string SelectCompleteId = "SelectComplete";

	/// <summary>
	/// Sends attached raster images; it has a vector-image sibling.
	/// </summary>
	public const string SendAttachedRasterImagesId = "SendAttachedRasterImages";

	/// <summary>
	/// Sends attached vector images; paired with the key "CmdKeySendAttachedVectorImages".
	/// </summary>
	public const string SendAttachedVectorImagesId = "SendAttachedVectorImages";

	/// <summary>
	/// Sends the attached version file; paired with the key "CmdKeySendAttachedVersionFile".
	/// </summary>
	public const string SendAttachedVersionFileId = "SendAttachedVersionFile";

	/// <summary>
	/// Sets the model language; paired with the key "CmdKeySetModelLanguage".
	/// </summary>
	public const string SetModelLanguageId = "SetModelLanguage";

	/// <summary>
	/// Sets a notification; DeleteNotificationId and ToggleNotificationId are separate.
	/// </summary>
	public const string SetNotificationId = "SetNotification";

	/// <summary>
	/// Deletes a notification; paired with the key "CmdKeyDeleteNotification".
	/// </summary>
	public const string DeleteNotificationId = "DeleteNotification";

	/// <summary>
	/// Notification conditions; paired with the key "CmdKeyNotificationConditions".
	/// </summary>
	public const string NotificationConditionsId = "NotificationConditions";

	/// <summary>
	/// Set to default, distinct from EditSetToDefaultId; its key is "CmdKeySetToDefault".
	/// </summary>
	public const string SetToDefaultId = "SetToDefault";

	/// <summary>
	/// Shows hidden columns; it is the reverse of HideSelectedColumnsId.
	/// </summary>
	public const string ShowHiddenColumnsId = "ShowHiddenColumns";

	/// <summary>
	/// Shows only elements with a relation; paired with the key
	/// "CmdKeyShowOnlyElementsWithRelation".
	/// </summary>
	public const string ShowOnlyElementsWithRelationId = "ShowOnlyElementsWithRelation";

	/// <summary>
	/// Sorts all the contents of the selected node with a default algorithm.
	/// </summary>
	public const string SortContentsId = "SortContents";

	/// <summary>
	/// Opens the content sorting dialog.
	/// </summary>
	public const string SortContentDialogId = "SortContentDialog";

	/// <summary>
	/// Sort by name; it is one of four SortBy identifiers.
	/// </summary>
	public const string SortByNameId = "SortByName";

	/// <summary>
	/// Sort by type; paired with the key "CmdKeySortByType".
	/// </summary>
	public const string SortByTypeId = "SortByType";

	/// <summary>
	/// Sort by creation date; paired with the key "CmdKeySortByCreDate".
	/// </summary>
	public const string SortByCreDateId = "SortByCreDate";

	/// <summary>
	/// Sort by modification date; paired with the key "CmdKeySortByModDate".
	/// </summary>
	public const string SortByModDateId = "SortByModDate";

	/// <summary>
	/// Specification; paired with the key "CmdKeySpecification".
	/// </summary>
	public const string SpecificationId = "Specification";

	/// <summary>
	/// Opens Svg specific settings dialog.
	/// </summary>
	public const string SvgGenerationSettingsId = "SvgGenerationSettings";

	/// <summary>
	/// Switches role; paired with the key "CmdKeySwitchRole".
	/// </summary>
	public const string SwitchRoleId = "SwitchRole";

	/// <summary>
	/// Creates a translation file; it pairs with the import below.
	/// </summary>
	public const string TranslationFileCreateId = "TranslationFileCreate";

	/// <summary>
	/// Imports a translation file; paired with the key "CmdKeyTranslationFileImport".
	/// </summary>
	public const string TranslationFileImportId = "TranslationFileImport";

	/// <summary>
	/// Undo, with RedoId as its counterpart; this is distinct from the DiaDebug undo.
	/// </summary>
	public const string UndoId = "Undo";

	/// <summary>
	/// Unlock; its counterpart is LockId.
	/// </summary>
	public const string UnlockId = "Unlock";

	/// <summary>
	/// Unlocks all; paired with the key "CmdKeyUnlockAll".
	/// </summary>
	public const string UnlockAllId = "UnlockAll";

	/// <summary>
	/// Recursive unlock; paired with the key "CmdKeyUnlockRecursive".
	/// </summary>
	public const string UnlockRecursiveId = "UnlockRecursive";

	/// <summary>
	/// Verifies the model; paired with the key "CmdKeyVerifyModel".
	/// </summary>
	public const string VerifyModelId = "VerifyModel";

	/// <summary>
	/// Verifies rule sets; paired with the key "CmdKeyVerifyRuleSets".
	/// </summary>
	public const string VerifyRuleSetsId = "VerifyRuleSets";

	/// <summary>
	/// Views change sets; paired with the key "CmdKeyViewChangeSets".
	/// </summary>
	public const string ViewChangeSetsId = "ViewChangeSets";

	/// <summary>
	/// Next tab group; it pairs with the previous tab group.
	/// </summary>
	public const string WindowNextTabGroupId = "WindowNextTabGroup";

	/// <summary>
	/// Previous tab group; paired with the key "CmdKeyWindowPreviousTabGroup".
	/// </summary>
	public const string WindowPreviousTabGroupId = "WindowPreviousTabGroup";

	/// <summary>
	/// New tab group; paired with the key "CmdKeyWindowNewTabGroup".
	/// </summary>
	public const string WindowNewTabGroupId = "WindowNewTabGroup";

	/// <summary>
	/// Resets window positions; paired with the key "CmdKeyWindowResetPositions".
	/// </summary>
	public const string WindowResetPositionsId = "WindowResetPositions";

	/// <summary>
	/// Shows the DB connection manager; paired with the key "CmdKeyShowDBConnectionManager".
	/// </summary>
	public const string ShowDBConnectionManagerId = "ShowDBConnectionManager";

	/// <summary>
	/// First of four Configuration...Enable identifiers, each with its own key.
	/// </summary>
	public const string ConfigurationEnableId = "ConfigurationEnable";

	/// <summary>
	/// Manage-enable; paired with the key "CmdKeyConfigurationManageEnable".
	/// </summary>
	public const string ConfigurationManageEnableId = "ConfigurationManageEnable";

	/// <summary>
	/// Save-enable; paired with the key "CmdKeyConfigurationSaveEnable".
	/// </summary>
	public const string ConfigurationSaveEnableId = "ConfigurationSaveEnable";

	/// <summary>
	/// Save-as-enable; paired with the key "CmdKeyConfigurationSaveAsEnable".
	/// </summary>
	public const string ConfigurationSaveAsEnableId = "ConfigurationSaveAsEnable";

	/// <summary>
	/// Updates profiles; paired with the key "CmdKeyUpdateProfiles".
	/// </summary>
	public const string UpdateProfilesId = "UpdateProfiles";

	/// <summary>
	/// Opens the configuration of attribute migration parameters.
	/// </summary>
	public const string ConfigureMigrationId = "ConfigureMigration";

	/// <summary>
	/// Opens a window for configurations to manage configuration predecessors.
	/// </summary>
	public const string ManageConfigurationPredecessorsId = "ManageConfigurationPredecessors";

	/// <summary>
	/// Graphics file export; the Focus variant below also opens the result.
	/// </summary>
	public const string ExportGraphicsFileId = "ExportGraphicsFile";

	/// <summary>
	/// Opens a dialog for exporting the diagram as a graphics file and opens the exported file in the focus app.
	/// </summary>
	public const string ExportGraphicsFileFocusId = "ExportGraphicsFileFocus";

	/// <summary>
	/// Exports to the clipboard; it has a Focus variant.
	/// </summary>
	public const string ExportToClipboardId = "ExportToClipboard";

	/// <summary>
	/// Focus variant of the clipboard export; paired with the key "CmdKeyExportToClipboardFocus".
	/// </summary>
	public const string ExportToClipboardFocusId = "ExportToClipboardFocus";

	/// <summary>
	/// Print; QuickPrintId is separate.
	/// </summary>
	public const string PrintId = "Print";

	/// <summary>
	/// Page layout; paired with the key "CmdKeyPrintPageLayout".
	/// </summary>
	public const string PrintPageLayoutId = "PrintPageLayout";

	/// <summary>
	/// Landscape orientation; it pairs with portrait.
	/// </summary>
	public const string PrintPageOrientationLandscapeId = "PrintPageOrientationLandscape";

	/// <summary>
	/// Portrait orientation; paired with the key "CmdKeyPrintPageOrientationPortrait".
	/// </summary>
	public const string PrintPageOrientationPortraitId = "PrintPageOrientationPortrait";

	/// <summary>
	/// Open print page size dialog.
	/// </summary>
	public const string PrintSelectPageSizeId = "PrintSelectPageSize";

	/// <summary>
	/// The underscore is part of the value and of the key "CmdKeyPrintView_AddHorizontalPageBreak".
	/// </summary>
	public const string PrintView_AddHorizontalPageBreakId = "PrintView_AddHorizontalPageBreak";

	/// <summary>
	/// Adds a vertical page break; paired with the key "CmdKeyPrintView_AddVerticalPageBreak".
	/// </summary>
	public const string PrintView_AddVerticalPageBreakId = "PrintView_AddVerticalPageBreak";

	/// <summary>
	/// Removes all page breaks; paired with the key "CmdKeyPrintView_RemoveAllPageBreaks".
	/// </summary>
	public const string PrintView_RemoveAllPageBreaksId = "PrintView_RemoveAllPageBreaks";

	/// <summary>
	/// Removes one page break; paired with the key "CmdKeyPrintView_RemovePageBreak".
	/// </summary>
	public const string PrintView_RemovePageBreakId = "PrintView_RemovePageBreak";

	/// <summary>
	/// Resets the print view; paired with the key "CmdKeyPrintView_Reset".
	/// </summary>
	public const string PrintView_ResetId = "PrintView_Reset";

	/// <summary>
	/// Quick print; paired with the key "CmdKeyQuickPrint".
	/// </summary>
	public const string QuickPrintId = "QuickPrint";

	/// <summary>
	/// Toggles the print view; paired with the key "CmdKeyTogglePrintView".
	/// </summary>
	public const string TogglePrintViewId = "TogglePrintView";

	/// <summary>
	/// PrintPreview_ identifiers keep the underscore in their keys too; this one fits the page.
	/// </summary>
	public const string PrintPreview_FitPageId = "PrintPreview_FitPage";

	/// <summary>
	/// Single page view; paired with the key "CmdKeyPrintPreview_SinglePageView".
	/// </summary>
	public const string PrintPreview_SinglePageViewId = "PrintPreview_SinglePageView";

	/// <summary>
	/// Next preview page; paired with the key "CmdKeyPrintPreview_NextPage".
	/// </summary>
	public const string PrintPreview_NextPageId = "PrintPreview_NextPage";

	/// <summary>
	/// Previous preview page; paired with the key "CmdKeyPrintPreview_PreviousPage".
	/// </summary>
	public const string PrintPreview_PreviousPageId = "PrintPreview_PreviousPage";

	/// <summary>
	/// First BoxExp identifier; adds a row.
	/// </summary>
	public const string BoxExpAddRowId = "BoxExpAddRow";

	/// <summary>
	/// BoxExp next page; paired with the key "CmdKeyBoxExpJumpNextPage".
	/// </summary>
	public const string BoxExpJumpNextPageId = "BoxExpJumpNextPage";

	/// <summary>
	/// BoxExp previous page; paired with the key "CmdKeyBoxExpJumpPrevPage".
	/// </summary>
	public const string BoxExpJumpPrevPageId = "BoxExpJumpPrevPage";

	/// <summary>
	/// Creates a literal expression; paired with the key "CmdKeyBoxExpCreateLiteralExpression".
	/// </summary>
	public const string BoxExpCreateLiteralExpressionId = "BoxExpCreateLiteralExpression";

	/// <summary>
	/// Creates a context; variable and result entries have their own identifiers.
	/// </summary>
	public const string BoxExpCreateContextId = "BoxExpCreateContext";

	/// <summary>
	/// Creates a context variable; paired with the key "CmdKeyBoxExpCreateContextVariable".
	/// </summary>
	public const string BoxExpCreateContextVariableId = "BoxExpCreateContextVariable";

	/// <summary>
	/// Creates a context result; paired with the key "CmdKeyBoxExpCreateContextResult".
	/// </summary>
	public const string BoxExpCreateContextResultId = "BoxExpCreateContextResult";

	/// <summary>
	/// Creates a conditional; paired with the key "CmdKeyBoxExpCreateConditional".
	/// </summary>
	public const string BoxExpCreateConditionalId = "BoxExpCreateConditional";

	/// <summary>
	/// Every-iteration; one of three iteration identifiers.
	/// </summary>
	public const string BoxExpCreateIterationEveryId = "BoxExpCreateIterationEvery";

	/// <summary>
	/// For-iteration; paired with the key "CmdKeyBoxExpCreateIterationFor".
	/// </summary>
	public const string BoxExpCreateIterationForId = "BoxExpCreateIterationFor";

	/// <summary>
	/// Some-iteration; paired with the key "CmdKeyBoxExpCreateIterationSome".
	/// </summary>
	public const string BoxExpCreateIterationSomeId = "BoxExpCreateIterationSome";

	/// <summary>
	/// Creates a filter; paired with the key "CmdKeyBoxExpCreateFilter".
	/// </summary>
	public const string BoxExpCreateFilterId = "BoxExpCreateFilter";

	/// <summary>
	/// Creates an invocation; its parameter has a separate identifier.
	/// </summary>
	public const string BoxExpCreateInvocationId = "BoxExpCreateInvocation";

	/// <summary>
	/// Creates an invocation parameter; paired with the key
	/// "CmdKeyBoxExpCreateInvocationParameter".
	/// </summary>
	public const string BoxExpCreateInvocationParameterId = "BoxExpCreateInvocationParameter";

	/// <summary>
	/// FEEL function definition; one of three function definition kinds.
	/// </summary>
	public const string BoxExpCreateFeelFunctionDefinitionId = "BoxExpCreateFeelFunctionDefinition";

	/// <summary>
	/// Java function definition; paired with the key "CmdKeyBoxExpCreateJavaFunctionDefinition".
	/// </summary>
	public const string BoxExpCreateJavaFunctionDefinitionId = "BoxExpCreateJavaFunctionDefinition";

	/// <summary>
	/// PMML function definition; paired with the key "CmdKeyBoxExpCreatePmmlFunctionDefinition".
	/// </summary>
	public const string BoxExpCreatePmmlFunctionDefinitionId = "BoxExpCreatePmmlFunctionDefinition";

	/// <summary>
	/// Creates a list; its entries have a separate identifier.
	/// </summary>
	public const string BoxExpCreateListId = "BoxExpCreateList";

	/// <summary>
	/// Creates a list entry; paired with the key "CmdKeyBoxExpCreateListEntry".
	/// </summary>
	public const string BoxExpCreateListEntryId = "BoxExpCreateListEntry";

	/// <summary>
	/// Creates a relation; rows and columns follow.
	/// </summary>
	public const string BoxExpCreateRelationId = "BoxExpCreateRelation";

	/// <summary>
	/// Creates a relation row; paired with the key "CmdKeyBoxExpCreateRelationRow".
	/// </summary>
	public const string BoxExpCreateRelationRowId = "BoxExpCreateRelationRow";

	/// <summary>
	/// Creates a relation column; paired with the key "CmdKeyBoxExpCreateRelationColumn".
	/// </summary>
	public const string BoxExpCreateRelationColumnId = "BoxExpCreateRelationColumn";

	/// <summary>
	/// Creates a decision table; paired with the key "CmdKeyBoxExpCreateDecisionTable".
	/// </summary>
	public const string BoxExpCreateDecisionTableId = "BoxExpCreateDecisionTable";

	/// <summary>
	/// First DtBkm identifier; adds an input.
	/// </summary>
	public const string DtBkmNewInputId = "DtBkmNewInput";

	/// <summary>
	/// New output; paired with the key "CmdKeyDtBkmNewOutput".
	/// </summary>
	public const string DtBkmNewOutputId = "DtBkmNewOutput";

	/// <summary>
	/// New annotation; this is distinct from DiagramAnnotationNewId.
	/// </summary>
	public const string DtBkmNewAnnotationId = "DtBkmNewAnnotation";

	/// <summary>
	/// New rule; paired with the key "CmdKeyDtBkmNewRule".
	/// </summary>
	public const string DtBkmNewRuleId = "DtBkmNewRule";

	/// <summary>
	/// Duplicates a rule; paired with the key "CmdKeyDtBkmDuplicateRule".
	/// </summary>
	public const string DtBkmDuplicateRuleId = "DtBkmDuplicateRule";

	/// <summary>
	/// Fills empty cells; paired with the key "CmdKeyBoxExpFillEmptyCells".
	/// </summary>
	public const string BoxExpFillEmptyCellsId = "BoxExpFillEmptyCells";

	/// <summary>
	/// Opens dialog to move rules up or down.
	/// </summary>
	public const string BoxExpMoveRuleId = "BoxExpMoveRule";

	/// <summary>
	/// BoxExp edit; paired with the key "CmdKeyBoxExpEdit".
	/// </summary>
	public const string BoxExpEditId = "BoxExpEdit";

	/// <summary>
	/// BoxExp set type; paired with the key "CmdKeyBoxExpSetType".
	/// </summary>
	public const string BoxExpSetTypeId = "BoxExpSetType";

	/// <summary>
	/// Deletes a rule; paired with the key "CmdKeyDtBkmDeleteRule".
	/// </summary>
	public const string DtBkmDeleteRuleId = "DtBkmDeleteRule";

	/// <summary>
	/// Deletes a column; paired with the key "CmdKeyDtBkmDeleteColumn".
	/// </summary>
	public const string DtBkmDeleteColumnId = "DtBkmDeleteColumn";

	/// <summary>
	/// Renames a column; paired with the key "CmdKeyDtBkmRenameColumn".
	/// </summary>
	public const string DtBkmRenameColumnId = "DtBkmRenameColumn";

	/// <summary>
	/// New sibling row in ReqGrid; the child variant follows.
	/// </summary>
	public const string ReqGridNewSiblingId = "ReqGridNewSibling";

	/// <summary>
	/// New child row; paired with the key "CmdKeyReqGridNewChild".
	/// </summary>
	public const string ReqGridNewChildId = "ReqGridNewChild";

	/// <summary>
	/// Applies a perspective; paired with the key "CmdKeyReqGridApplyPerspective".
	/// </summary>
	public const string ReqGridApplyPerspectiveId = "ReqGridApplyPerspective";

	/// <summary>
	/// Opens a perspective; paired with the key "CmdKeyReqGridOpenPerspective".
	/// </summary>
	public const string ReqGridOpenPerspectiveId = "ReqGridOpenPerspective";

	/// <summary>
	/// Opens a perspective from data; paired with the key "CmdKeyReqGridOpenPerspectiveFromData".
	/// </summary>
	public const string ReqGridOpenPerspectiveFromDataId = "ReqGridOpenPerspectiveFromData";

	/// <summary>
	/// Sets perspective data; the "As" variant is separate.
	/// </summary>
	public const string ReqGridSetPerspectiveDataId = "ReqGridSetPerspectiveData";

	/// <summary>
	/// Manages table views; paired with the key "CmdKeyReqGridManageTableViews".
	/// </summary>
	public const string ReqGridManageTableViewsId = "ReqGridManageTableViews";

	/// <summary>
	/// Sets perspective data "as"; paired with the key "CmdKeyReqGridSetPerspectiveDataAs".
	/// </summary>
	public const string ReqGridSetPerspectiveDataAsId = "ReqGridSetPerspectiveDataAs";

	/// <summary>
	/// PrcTbl adopt as standard; it mirrors CSDetailsAdoptAsStandardId.
	/// </summary>
	public const string PrcTblAdoptAsStandardId = "PrcTblAdoptAsStandard";

	/// <summary>
	/// PrcTbl restore standard; paired with the key "CmdKeyPrcTblRestoreStandard".
	/// </summary>
	public const string PrcTblRestoreStandardId = "PrcTblRestoreStandard";

	/// <summary>
	/// PrcTbl content filter; paired with the key "CmdKeyPrcTblFilterContent".
	/// </summary>
	public const string PrcTblFilterContentId = "PrcTblFilterContent";

	/// <summary>
	/// PropTbl adjust; paired with the key "CmdKeyPropTblAdjust".
	/// </summary>
	public const string PropTblAdjustId = "PropTblAdjust";

	/// <summary>
	/// Toggles the active status of the content mode of the changeset table.
	/// </summary>
	public const string CSTblToggleContentId = "CSTblToggleContent";

	/// <summary>
	/// Toggles the active status of the recursive mode of the changeset table.
	/// </summary>
	public const string CSTblToggleRecursiveId = "CSTblToggleRecursive";

	/// <summary>
	/// Applies the CS table; it pairs with cancel.
	/// </summary>
	public const string CSTblApplyId = "CSTblApply";

	/// <summary>
	/// Cancels the CS table; paired with the key "CmdKeyCSTblCancel".
	/// </summary>
	public const string CSTblCancelId = "CSTblCancel";

	/// <summary>
	/// Exports the table to a spreadsheet.
	/// </summary>
	public const string ExcelExportWYSIWYGId = "ExcelExportWYSIWYG";

	/// <summary>
	/// Finds in a table; paired with the key "CmdKeyTblFindInTable".
	/// </summary>
	public const string TblFindInTableId = "TblFindInTable";

	/// <summary>
	/// Hides selected columns.
	/// </summary>
	public const string TblHideColumnsId = "TblHideColumns";

	/// <summary>
	/// Resets the column order; paired with the key "CmdKeyTblResetColumnOrder".
	/// </summary>
	public const string TblResetColumnOrderId = "TblResetColumnOrder";

	/// <summary>
	/// First rich-text Edit identifier; each Edit... key is "CmdKey" plus the identifier.
	/// </summary>
	public const string EditAlignLeftId = "EditAlignLeft";

	/// <summary>
	/// Center alignment; paired with the key "CmdKeyEditAlignCenter".
	/// </summary>
	public const string EditAlignCenterId = "EditAlignCenter";

	/// <summary>
	/// Justify alignment; paired with the key "CmdKeyEditAlignJustify".
	/// </summary>
	public const string EditAlignJustifyId = "EditAlignJustify";

	/// <summary>
	/// Right alignment; paired with the key "CmdKeyEditAlignRight".
	/// </summary>
	public const string EditAlignRightId = "EditAlignRight";

	/// <summary>
	/// Applies the default font; the family, size and combined variants are separate.
	/// </summary>
	public const string EditApplyDefFontId = "EditApplyDefFont";

	/// <summary>
	/// Default font family; paired with the key "CmdKeyEditApplyDefFontFamily".
	/// </summary>
	public const string EditApplyDefFontFamilyId = "EditApplyDefFontFamily";

	/// <summary>
	/// Default font size; paired with the key "CmdKeyEditApplyDefFontSize".
	/// </summary>
	public const string EditApplyDefFontSizeId = "EditApplyDefFontSize";

	/// <summary>
	/// Default family and size; paired with the key "CmdKeyEditApplyDefFontFamilyAndSize".
	/// </summary>
	public const string EditApplyDefFontFamilyAndSizeId = "EditApplyDefFontFamilyAndSize";

	/// <summary>
	/// Bold; paired with the key "CmdKeyEditBold".
	/// </summary>
	public const string EditBoldId = "EditBold";

	/// <summary>
	/// Toggles a numbered or bulleted list.
	/// </summary>
	public const string EditBulletsId = "EditBullets";

	/// <summary>
	/// Clears formatting; paired with the key "CmdKeyEditClearFormatting".
	/// </summary>
	public const string EditClearFormattingId = "EditClearFormatting";

	/// <summary>
	/// Decreases the indent; the opposite of EditIncreaseIndentId.
	/// </summary>
	public const string EditDecreaseIndentId = "EditDecreaseIndent";

	/// <summary>
	/// Find pattern; the match-case and whole-word options have their own identifiers.
	/// </summary>
	public const string EditFindPatternId = "EditFindPattern";

	/// <summary>
	/// Match case; paired with the key "CmdKeyEditFindMatchCase".
	/// </summary>
	public const string EditFindMatchCaseId = "EditFindMatchCase";

	/// <summary>
	/// Whole word; paired with the key "CmdKeyEditFindWholeWord".
	/// </summary>
	public const string EditFindWholeWordId = "EditFindWholeWord";

	/// <summary>
	/// Editor find next, distinct from FindNextId; its key is "CmdKeyEditFindNext".
	/// </summary>
	public const string EditFindNextId = "EditFindNext";

	/// <summary>
	/// Finds the previous match; paired with the key "CmdKeyEditFindPrev".
	/// </summary>
	public const string EditFindPrevId = "EditFindPrev";

	/// <summary>
	/// Font color; paired with the key "CmdKeyEditFontColor".
	/// </summary>
	public const string EditFontColorId = "EditFontColor";

	/// <summary>
	/// Font family; paired with the key "CmdKeyEditFontFamily".
	/// </summary>
	public const string EditFontFamilyId = "EditFontFamily";

	/// <summary>
	/// Font size; paired with the key "CmdKeyEditFontSize".
	/// </summary>
	public const string EditFontSizeId = "EditFontSize";

	/// <summary>
	/// Format painter; paired with the key "CmdKeyEditFormatPainter".
	/// </summary>
	public const string EditFormatPainterId = "EditFormatPainter";

	/// <summary>
	/// Grows the font; the opposite of EditShrinkFontId.
	/// </summary>
	public const string EditGrowFontId = "EditGrowFont";

	/// <summary>
	/// Hyperlink; EditRemoveHyperlinkId removes it.
	/// </summary>
	public const string EditHyperlinkId = "EditHyperlink";

	/// <summary>
	/// Increases the indent; paired with the key "CmdKeyEditIncreaseIndent".
	/// </summary>
	public const string EditIncreaseIndentId = "EditIncreaseIndent";

	/// <summary>
	/// Italic; paired with the key "CmdKeyEditItalic".
	/// </summary>
	public const string EditItalicId = "EditItalic";

	/// <summary>
	/// Modifies an image; paired with the key "CmdKeyEditModifyImage".
	/// </summary>
	public const string EditModifyImageId = "EditModifyImage";

	/// <summary>
	/// Numbering; this is separate from EditBulletsId.
	/// </summary>
	public const string EditNumberingId = "EditNumbering";

	/// <summary>
	/// Plain paste, distinct from PasteId; its key is "CmdKeyEditPastePlain".
	/// </summary>
	public const string EditPastePlainId = "EditPastePlain";

	/// <summary>
	/// Removes a hyperlink; paired with the key "CmdKeyEditRemoveHyperlink".
	/// </summary>
	public const string EditRemoveHyperlinkId = "EditRemoveHyperlink";

	/// <summary>
	/// Replaces text; this is separate from EditReplaceId.
	/// </summary>
	public const string EditReplaceTextId = "EditReplaceText";

	/// <summary>
	/// Replace; paired with the key "CmdKeyEditReplace".
	/// </summary>
	public const string EditReplaceId = "EditReplace";

	/// <summary>
	/// Replaces all matches of the previously stated search query by the given replace pattern.
	/// </summary>
	public const string EditReplaceAllId = "EditReplaceAll";

	/// <summary>
	/// Editor set to default, distinct from SetToDefaultId.
	/// </summary>
	public const string EditSetToDefaultId = "EditSetToDefault";

	/// <summary>
	/// Shrinks the font; paired with the key "CmdKeyEditShrinkFont".
	/// </summary>
	public const string EditShrinkFontId = "EditShrinkFont";

	/// <summary>
	/// Spell check; paired with the key "CmdKeyEditSpellCheck".
	/// </summary>
	public const string EditSpellCheckId = "EditSpellCheck";

	/// <summary>
	/// Strikethrough; paired with the key "CmdKeyEditStrikethrough".
	/// </summary>
	public const string EditStrikethroughId = "EditStrikethrough";

	/// <summary>
	/// Subscript; paired with the key "CmdKeyEditSubscript".
	/// </summary>
	public const string EditSubscriptId = "EditSubscript";

	/// <summary>
	/// Superscript; paired with the key "CmdKeyEditSuperscript".
	/// </summary>
	public const string EditSuperscriptId = "EditSuperscript";

	/// <summary>
	/// New table; the row and column edits follow.
	/// </summary>
	public const string EditTableNewId = "EditTableNew";

	/// <summary>
	/// Deletes a row; paired with the key "CmdKeyEditTableDeleteRow".
	/// </summary>
	public const string EditTableDeleteRowId = "EditTableDeleteRow";

	/// <summary>
	/// Deletes a column; this is distinct from DtBkmDeleteColumnId.
	/// </summary>
	public const string EditTableDeleteColumnId = "EditTableDeleteColumn";

	/// <summary>
	/// Inserts a row above; paired with the key "CmdKeyEditTableInsertRowAbove".
	/// </summary>
	public const string EditTableInsertRowAboveId = "EditTableInsertRowAbove";

	/// <summary>
	/// Inserts a row below; paired with the key "CmdKeyEditTableInsertRowBelow".
	/// </summary>
	public const string EditTableInsertRowBelowId = "EditTableInsertRowBelow";

	/// <summary>
	/// Inserts a column left; paired with the key "CmdKeyEditTableInsertColumnLeft".
	/// </summary>
	public const string EditTableInsertColumnLeftId = "EditTableInsertColumnLeft";

	/// <summary>
	/// Inserts a column right; paired with the key "CmdKeyEditTableInsertColumnRight".
	/// </summary>
	public const string EditTableInsertColumnRightId = "EditTableInsertColumnRight";

	/// <summary>
	/// Table properties; paired with the key "CmdKeyEditTableProperties".
	/// </summary>
	public const string EditTablePropertiesId = "EditTableProperties";

	/// <summary>
	/// Shows the table header; paired with the key "CmdKeyEditTableShowHeader".
	/// </summary>
	public const string EditTableShowHeaderId = "EditTableShowHeader";

	/// <summary>
	/// Highlight color; the reset and default variants are separate.
	/// </summary>
	public const string EditTextHighlightColorId = "EditTextHighlightColor";

	/// <summary>
	/// Resets the highlight; paired with the key "CmdKeyEditTextResetHighlightColor".
	/// </summary>
	public const string EditTextResetHighlightColorId = "EditTextResetHighlightColor";

	/// <summary>
	/// Default font color; paired with the key "CmdKeyEditTextSetDefaultFontColor".
	/// </summary>
	public const string EditTextSetDefaultFontColorId = "EditTextSetDefaultFontColor";

	/// <summary>
	/// Default highlight color; paired with the key "CmdKeyEditTextSetDefaultHighlightColor".
	/// </summary>
	public const string EditTextSetDefaultHighlightColorId = "EditTextSetDefaultHighlightColor";

	/// <summary>
	/// Toggles the display; paired with the key "CmdKeyEditToggleDisplay".
	/// </summary>
	public const string EditToggleDisplayId = "EditToggleDisplay";

	/// <summary>
	/// Translate; paired with the key "CmdKeyEditTranslate".
	/// </summary>
	public const string EditTranslateId = "EditTranslate";

	/// <summary>
	/// Underline; paired with the key "CmdKeyEditUnderline".
	/// </summary>
	public const string EditUnderlineId = "EditUnderline";

	/// <summary>
	/// Switches to model tree view.
	/// </summary>
	public const string ActivateModelTreeId = "ActivateModelTree";

	/// <summary>
	/// Switches to model structure view.
	/// </summary>
	public const string ActivateModelStructureId = "ActivateModelStructure";

	/// <summary>
	/// Activates the bookmark window.
	/// </summary>
	public const string ActivateBookmarksId = "ActivateBookmarks";

	/// <summary>
	/// Activates the result region; paired with the key "CmdKeyActivateResultRegion".
	/// </summary>
	public const string ActivateResultRegionId = "ActivateResultRegion";

	/// <summary>
	/// Activates properties; paired with the key "CmdKeyActivateProperties".
	/// </summary>
	public const string ActivatePropertiesId = "ActivateProperties";

	/// <summary>
	/// Activates the attachment preview, distinct from AnimOpenAttachmentPreviewId.
	/// </summary>
	public const string ActivateAttachmentPreviewId = "ActivateAttachmentPreview";

	/// <summary>
	/// Activates the spec viewer; paired with the key "CmdKeyActivateSpecViewer".
	/// </summary>
	public const string ActivateSpecViewerId = "ActivateSpecViewer";

	/// <summary>
	/// Activates deleted elements; paired with the key "CmdKeyActivateDeletedElements".
	/// </summary>
	public const string ActivateDeletedElementsId = "ActivateDeletedElements";

	/// <summary>
	/// Activates details; paired with the key "CmdKeyActivateDetails".
	/// </summary>
	public const string ActivateDetailsId = "ActivateDetails";

	/// <summary>
	/// Activates the diagram overview; paired with the key "CmdKeyActivateDiagramOverview".
	/// </summary>
	public const string ActivateDiagramOverviewId = "ActivateDiagramOverview";

	/// <summary>
	/// Activates the start page; paired with the key "CmdKeyActivateStartPage".
	/// </summary>
	public const string ActivateStartPageId = "ActivateStartPage";

	/// <summary>
	/// Activates first steps; paired with the key "CmdKeyActivateFirstSteps".
	/// </summary>
	public const string ActivateFirstStepsId = "ActivateFirstSteps";

	/// <summary>
	/// Activates info, distinct from InfoId.
	/// </summary>
	public const string ActivateInfoId = "ActivateInfo";

	/// <summary>
	/// Activates the verify tool window; CallVerifyWindowId is separate.
	/// </summary>
	public const string ActivateVerifyToolWindowId = "ActivateVerifyToolWindow";

	/// <summary>
	/// Activates DB import; paired with the key "CmdKeyActivateDBImport".
	/// </summary>
	public const string ActivateDBImportId = "ActivateDBImport";

	/// <summary>
	/// Activates dependency; paired with the key "CmdKeyActivateDependency".
	/// </summary>
	public const string ActivateDependencyId = "ActivateDependency";

	/// <summary>
	/// Activates TranslationToolWindow
	/// </summary>
	public const string ActivateTranslationToolWindowId = "ActivateTranslationToolWindow";

	/// <summary>
	/// Adds an entry to the layout history.
	/// </summary>
	public const string AddLayoutId = "AddLayout";

	/// <summary>
	/// Activates the verification window.
	/// </summary>
	public const string CallVerifyWindowId = "CallVerifyWindow";

	/// <summary>
	/// Deletes a layout; AddLayoutId adds one.
	/// </summary>
	public const string DeleteLayoutId = "DeleteLayout";

	/// <summary>
	/// Sets a color label; paired with the key "CmdKeySetColorLabel".
	/// </summary>
	public const string SetColorLabelId = "SetColorLabel";

	/// <summary>
	/// Sets the initial layout; paired with the key "CmdKeySetInitialLayout".
	/// </summary>
	public const string SetInitialLayoutId = "SetInitialLayout";

	/// <summary>
	/// Sets a layout; paired with the key "CmdKeySetLayout".
	/// </summary>
	public const string SetLayoutId = "SetLayout";

	/// <summary>
	/// Sets to the current layout; paired with the key "CmdKeySetToCurrentLayout".
	/// </summary>
	public const string SetToCurrentLayoutId = "SetToCurrentLayout";

	/// <summary>
	/// Toggles full-screen mode, distinct from AnimFullScreenId.
	/// </summary>
	public const string ToggleFullScreenModeId = "ToggleFullScreenMode";

	/// <summary>
	/// Toggles diagram content; paired with the key "CmdKeyToggleDiaContent".
	/// </summary>
	public const string ToggleDiaContentId = "ToggleDiaContent";

	/// <summary>
	/// Toggles the model element list; paired with the key "CmdKeyToggleModelElementList".
	/// </summary>
	public const string ToggleModelElementListId = "ToggleModelElementList";

	/// <summary>
	/// Label color view; one of three View...Color identifiers.
	/// </summary>
	public const string ViewLabelColorId = "ViewLabelColor";

	/// <summary>
	/// Stereotype color view; paired with the key "CmdKeyViewStereoColor".
	/// </summary>
	public const string ViewStereoColorId = "ViewStereoColor";

	/// <summary>
	/// User color view; paired with the key "CmdKeyViewUserColor".
	/// </summary>
	public const string ViewUserColorId = "ViewUserColor";

	/// <summary>
	/// DepTW jump to dependency; paired with the key "CmdKeyDepTWJumpToDependency".
	/// </summary>
	public const string DepTWJumpToDependencyId = "DepTWJumpToDependency";

	/// <summary>
	/// DepTW jump to related element; paired with the key "CmdKeyDepTWJumpToRelatedElement".
	/// </summary>
	public const string DepTWJumpToRelatedElementId = "DepTWJumpToRelatedElement";

	/// <summary>
	/// Adds a dependency to the result; paired with the key "CmdKeyDepTWAddDependencyToResult".
	/// </summary>
	public const string DepTWAddDependencyToResultId = "DepTWAddDependencyToResult";

	/// <summary>
	/// Adds a related element to the result; paired with the key
	/// "CmdKeyDepTWAddRelatedElementToResult".
	/// </summary>
	public const string DepTWAddRelatedElementToResultId = "DepTWAddRelatedElementToResult";

	/// <summary>
	/// Toggles notification; paired with the key "CmdKeyToggleNotification".
	/// </summary>
	public const string ToggleNotificationId = "ToggleNotification";

	# endregion commands ids

	# region commands

	/// <summary>
	/// Gets the command that shows or hides the content of dynamic diagrams.
	/// </summary>
	public static ExtCommand AnalysisOpenContentConfig => CommandManager.Get("CmdKeyAnalysisOpenContentConfig");

	/// <summary>
	/// Gets the command that shows or hides the display configuration.
	/// </summary>
	public static ExtCommand AnalysisOpenDisplayConfig => CommandManager.Get("CmdKeyAnalysisOpenDisplayConfig");

	/// <summary>
	/// Gets the command that starts a supply chain analysis with the selected element.
	/// </summary>
	public static ExtCommand AnalysisStartWithSelectedObject => CommandManager.Get("CmdKeyAnalysisStartWithSelectedObject");

	/// <summary>
	/// Gets the command that adds the selected element as end element of the supply chain analysis.
	/// </summary>
	public static ExtCommand AnalysisAddToEndElements => CommandManager.Get("CmdKeyAnalysisAddToEndElements");

	/// <summary>
	/// Gets the command that replaces the end elements of the supply chain analysis by the selected element.
	/// </summary>
	public static ExtCommand AnalysisSetAsEndElements => CommandManager.Get("CmdKeyAnalysisSetAsEndElements");

	/// <summary>
	/// Gets the command that visualizes the supply chain from the start to an end element.
	/// </summary>
	public static ExtCommand AnalysisEndElementSearch => CommandManager.Get("CmdKeyAnalysisEndElementSearch");

	/// <summary>
	/// Gets the command that visualizes the search for a shortest path between two process elements.
	/// </summary>
	public static ExtCommand AnalysisSelectTargetForShortestPath => CommandManager.Get("CmdKeyAnalysisSelectTargetForShortestPath");

	/// <summary>
	/// Gets the command that removes all shortest paths.
	/// </summary>
	public static ExtCommand AnalysisRemoveShortestPath => CommandManager.Get("CmdKeyAnalysisRemoveShortestPath");

	/// <summary>
	/// Gets the command that switches on or off, if search direction should be considered for searching shortest path.
	/// </summary>
	public static ExtCommand AnalysisConsiderShortestPathDirection => CommandManager.Get("CmdKeyAnalysisConsiderShortestPathDirection");

	/// <summary>
	/// Gets the command that dependent nodes that are not in the current search results are not included while tracing.
	/// </summary>
	public static ExtCommand AnalysisIsTraceDependentNodesActive => CommandManager.Get("CmdKeyAnalysisIsTraceDependentNodesActive");

	/// <summary>
	/// Gets the command that shows all edges.
	/// </summary>
	public static ExtCommand AnalysisAllEdges => CommandManager.Get("CmdKeyAnalysisAllEdges");

	/// <summary>
	/// Gets the command that shows only the shortest path to the target node.
	/// </summary>
	public static ExtCommand AnalysisOnlyShortestPath => CommandManager.Get("CmdKeyAnalysisOnlyShortestPath");

	/// <summary>
	/// Gets the command that smoothen edges with arc segments.
	/// </summary>
	public static ExtCommand AnalysisShowSmooth => CommandManager.Get("CmdKeyAnalysisShowSmooth");

	/// <summary>
	/// Gets the command that toggles automatic updating the graph in case of an element having a new activity assigned or the definition of an element has changed.
	/// </summary>
	public static ExtCommand AnalysisToggleAutoRefresh => CommandManager.Get("CmdKeyAnalysisToggleAutoRefresh");

	/// <summary>
	/// Gets the command that recalculates the result graph.
	/// </summary>
	public static ExtCommand AnalysisRefreshGraph => CommandManager.Get("CmdKeyAnalysisRefreshGraph");

	/// <summary>
	/// Gets the command that enter full-screen mode.
	/// </summary>
	public static ExtCommand AnimFullScreen => CommandManager.Get("CmdKeyAnimFullScreen");

	/// <summary>
	/// Gets the command that starts the animator.
	/// </summary>
	public static ExtCommand AnimatorOpen => CommandManager.Get("CmdKeyAnimatorOpen");

	/// <summary>
	/// Gets the command that opens the process paths dialog.
	/// </summary>
	public static ExtCommand AnimLoadPaths => CommandManager.Get("CmdKeyAnimLoadPaths");

	/// <summary>
	/// Gets the command that animation mode
	/// </summary>
	public static ExtCommand AnimModeAnimation => CommandManager.Get("CmdKeyAnimModeAnimation");

	/// <summary>
	/// Gets the command that path definition mode.
	/// </summary>
	public static ExtCommand AnimModePathDefinition => CommandManager.Get("CmdKeyAnimModePathDefinition");

	/// <summary>
	/// Gets the command that opens the path details in the code editor in text mode.
	/// </summary>
	public static ExtCommand AnimOpenPath => CommandManager.Get("CmdKeyAnimOpenPath");

	/// <summary>
	/// Gets the command that process paths will be executed repeatedly.
	/// </summary>
	public static ExtCommand AnimToggleLoop => CommandManager.Get("CmdKeyAnimToggleLoop");

	/// <summary>
	/// Gets the command that switches between text and tree mode in the code editor.
	/// </summary>
	public static ExtCommand AnimOpenPathTree => CommandManager.Get("CmdKeyAnimOpenPathTree");

	/// <summary>
	/// Gets the command that opens the attachment preview window.
	/// </summary>
	public static ExtCommand AnimOpenAttachmentPreview => CommandManager.Get("CmdKeyAnimOpenAttachmentPreview");

	/// <summary>
	/// Gets the command that deletes all steps of the process path.
	/// </summary>
	public static ExtCommand AnimPathDelete => CommandManager.Get("CmdKeyAnimPathDelete");

	/// <summary>
	/// Gets the command that pauses the currently running animation.
	/// </summary>
	public static ExtCommand AnimPause => CommandManager.Get("CmdKeyAnimPause");

	/// <summary>
	/// Gets the command that plays the currently loaded and set up path.
	/// </summary>
	public static ExtCommand AnimPlay => CommandManager.Get("CmdKeyAnimPlay");

	/// <summary>
	/// Gets the command that plays a single animation step.
	/// </summary>
	public static ExtCommand AnimPlayStep => CommandManager.Get("CmdKeyAnimPlayStep");

	/// <summary>
	/// Gets the command that resets the animation.
	/// </summary>
	public static ExtCommand AnimReset => CommandManager.Get("CmdKeyAnimReset");

	/// <summary>
	/// Gets the command that starts the animation.
	/// </summary>
	public static ExtCommand AnimRun => CommandManager.Get("CmdKeyAnimRun");

	/// <summary>
	/// Gets the command that saves the current process path.
	/// </summary>
	public static ExtCommand AnimSavePath => CommandManager.Get("CmdKeyAnimSavePath");

	/// <summary>
	/// Gets the command that sets the speed of the animation iteration.
	/// </summary>
	public static ExtCommand AnimSpeed => CommandManager.Get("CmdKeyAnimSpeed");

	/// <summary>
	/// Gets the command that steps one step backward.
	/// </summary>
	public static ExtCommand AnimStepBackward => CommandManager.Get("CmdKeyAnimStepBackward");

	/// <summary>
	/// Gets the command that steps one step forward.
	/// </summary>
	public static ExtCommand AnimStepForward => CommandManager.Get("CmdKeyAnimStepForward");

	/// <summary>
	/// Each property calls CommandManager.Get on every read and nothing here caches the result; the
	/// key is "CmdKey" plus AnimStepIntoId.
	/// </summary>
	public static ExtCommand AnimStepInto => CommandManager.Get("CmdKeyAnimStepInto");

	/// <summary>
	/// Registry lookup by "CmdKeyAnimStepOver"; the text is written out literally, not built from
	/// AnimStepOverId.
	/// </summary>
	public static ExtCommand AnimStepOver => CommandManager.Get("CmdKeyAnimStepOver");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the left side of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignLeft => CommandManager.Get("CmdKeyDiagramAlignLeft");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the top of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignTop => CommandManager.Get("CmdKeyDiagramAlignTop");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the right side of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignRight => CommandManager.Get("CmdKeyDiagramAlignRight");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the bottom of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignBottom => CommandManager.Get("CmdKeyDiagramAlignBottom");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the horizontal center of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignHorizontalCenter => CommandManager.Get("CmdKeyDiagramAlignHorizontalCenter");

	/// <summary>
	/// Gets the command that aligns the selected diagram elements to the vertical center of the overall bounding box.
	/// </summary>
	public static ExtCommand DiagramAlignVerticalCenter => CommandManager.Get("CmdKeyDiagramAlignVerticalCenter");

	/// <summary>
	/// Gets the command that distributes the selected diagram elements horizontally.
	/// </summary>
	public static ExtCommand DiagramDistributeHorizontal => CommandManager.Get("CmdKeyDiagramDistributeHorizontal");

	/// <summary>
	/// Gets the command that distributes the selected diagram elements vertically.
	/// </summary>
	public static ExtCommand DiagramDistributeVertical => CommandManager.Get("CmdKeyDiagramDistributeVertical");

	/// <summary>
	/// Gets the command that resizes the selected diagram elements to the width of the first selected diagram element.
	/// </summary>
	public static ExtCommand DiagramSetSameWidth => CommandManager.Get("CmdKeyDiagramSetSameWidth");

	/// <summary>
	/// Gets the command that resizes the selected diagram elements to the height of the first selected diagram element.
	/// </summary>
	public static ExtCommand DiagramSetSameHeight => CommandManager.Get("CmdKeyDiagramSetSameHeight");

	/// <summary>
	/// Gets the command that resizes the selected diagram elements to the size of the first selected diagram element.
	/// </summary>
	public static ExtCommand DiagramSetSameSize => CommandManager.Get("CmdKeyDiagramSetSameSize");

	/// <summary>
	/// Gets the command that resizes the selected diagram elements to the default size.
	/// </summary>
	public static ExtCommand DiagramSetDefaultSize => CommandManager.Get("CmdKeyDiagramSetDefaultSize");

	/// <summary>
	/// Gets the command that zooms into or out of the diagram.
	/// </summary>
	public static ExtCommand DiagramZoom => CommandManager.Get("CmdKeyDiagramZoom");

	/// <summary>
	/// Gets the command that zooms into the diagram.
	/// </summary>
	public static ExtCommand DiagramZoomIn => CommandManager.Get("CmdKeyDiagramZoomIn");

	/// <summary>
	/// Gets the command that zooms out of the diagram.
	/// </summary>
	public static ExtCommand DiagramZoomOut => CommandManager.Get("CmdKeyDiagramZoomOut");

	/// <summary>
	/// Gets the command that zooms the diagram to fit the diagram view size.
	/// </summary>
	public static ExtCommand DiagramZoomOverview => CommandManager.Get("CmdKeyDiagramZoomOverview");

	/// <summary>
	/// Gets the command that zooms the diagram to 100 percent.
	/// </summary>
	public static ExtCommand DiagramZoom100 => CommandManager.Get("CmdKeyDiagramZoom100");

	/// <summary>
	/// Gets the command that zooms the diagram to the selection.
	/// </summary>
	public static ExtCommand DiagramZoomSelected => CommandManager.Get("CmdKeyDiagramZoomSelected");

	/// <summary>
	/// Gets the command that resets the position of the selected element to its default position.
	/// </summary>
	public static ExtCommand DiagramSetDefaultPosition => CommandManager.Get("CmdKeyDiagramSetDefaultPosition");

	/// <summary>
	/// Gets the command that resets the size of the selected element to its default size.
	/// </summary>
	public static ExtCommand DiagramSetOptimalSize => CommandManager.Get("CmdKeyDiagramSetOptimalSize");

	/// <summary>
	/// Gets the command that resets the height of the header to its default height according to its content.
	/// </summary>
	public static ExtCommand DiagramSetOptimalContainerHeaderSize => CommandManager.Get("CmdKeyDiagramSetOptimalContainerHeaderSize");

	/// <summary>
	/// Gets the command that sets all selected edges to the layout specified by the active tool.
	/// </summary>
	public static ExtCommand DiagramSetEdgeLayoutToolDefault => CommandManager.Get("CmdKeyDiagramSetEdgeLayoutToolDefault");

	/// <summary>
	/// Gets the command that sets all selected edges to its default layout.
	/// </summary>
	public static ExtCommand DiagramSetEdgeLayoutDefault => CommandManager.Get("CmdKeyDiagramSetEdgeLayoutDefault");

	/// <summary>
	/// Gets the command that sets all selected edges to the orthogonal layout.
	/// </summary>
	public static ExtCommand DiagramSetEdgeLayoutHorVer => CommandManager.Get("CmdKeyDiagramSetEdgeLayoutHorVer");

	/// <summary>
	/// Gets the command that sets all selected edges to the polygon layout.
	/// </summary>
	public static ExtCommand DiagramSetEdgeLayoutPolygon => CommandManager.Get("CmdKeyDiagramSetEdgeLayoutPolygon");

	/// <summary>
	/// Gets the command that sets a user-defined fill color for the selected elements.
	/// </summary>
	public static ExtCommand DiagramSetUserColor => CommandManager.Get("CmdKeyDiagramSetUserColor");

	/// <summary>
	/// Gets the command that resets the user-defined fill color for the selected elements.
	/// </summary>
	public static ExtCommand DiagramResetUserColor => CommandManager.Get("CmdKeyDiagramResetUserColor");

	/// <summary>
	/// Gets the command that sets a user-defined fill color for the selected elements.
	/// </summary>
	public static ExtCommand DiagramElementFillColor => CommandManager.Get("CmdKeyDiagramElementFillColor");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramSubtract".
	/// </summary>
	public static ExtCommand DiagramSubtract => CommandManager.Get("CmdKeyDiagramSubtract");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAdd".
	/// </summary>
	public static ExtCommand DiagramAdd => CommandManager.Get("CmdKeyDiagramAdd");

	/// <summary>
	/// Gets the command that sets up the tool for rectangle creation.
	/// </summary>
	public static ExtCommand DiagramShapeCreateRectangle => CommandManager.Get("CmdKeyDiagramShapeCreateRectangle");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAddExisting".
	/// </summary>
	public static ExtCommand DiagramAddExisting => CommandManager.Get("CmdKeyDiagramAddExisting");

	/// <summary>
	/// Gets the command that activates or deactivation grid.
	/// </summary>
	public static ExtCommand DiagramViewShowGrid => CommandManager.Get("CmdKeyDiagramViewShowGrid");

	/// <summary>
	/// Gets the command that switches on/off whether edges to elements should enter the element corresponding to their original coordinates.
	/// </summary>
	public static ExtCommand DiagramViewShowCorrect => CommandManager.Get("CmdKeyDiagramViewShowCorrect");

	/// <summary>
	/// Gets the command that reconnects the source of the selected connector.
	/// </summary>
	public static ExtCommand DiagramReconnectSource => CommandManager.Get("CmdKeyDiagramReconnectSource");

	/// <summary>
	/// Gets the command that reconnects the target of the selected connector.
	/// </summary>
	public static ExtCommand DiagramReconnectTarget => CommandManager.Get("CmdKeyDiagramReconnectTarget");

	/// <summary>
	/// Gets the command that merges the selected foreign keys to one foreign key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMerge => CommandManager.Get("CmdKeyDiagramForeignKeyMerge");

	/// <summary>
	/// Gets the command that splits the source table of the selected foreign key to two tables with a column of the foreign key added to each table.
	/// </summary>
	public static ExtCommand DiagramForeignKeySplit => CommandManager.Get("CmdKeyDiagramForeignKeySplit");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKey1 => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKey1");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKey2 => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKey2");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKey3 => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKey3");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKey4 => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKey4");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKey5 => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKey5");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing unique key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToUniqueKeyMore => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToUniqueKeyMore");

	/// <summary>
	/// Gets the command that merges the foreign key to an existing foreign key.
	/// </summary>
	public static ExtCommand DiagramForeignKeyMergeToForeignKey => CommandManager.Get("CmdKeyDiagramForeignKeyMergeToForeignKey");

	/// <summary>
	/// Gets the command that merges the selected columns.
	/// </summary>
	public static ExtCommand DiagramTableColumnsMergeColumns => CommandManager.Get("CmdKeyDiagramTableColumnsMergeColumns");

	/// <summary>
	/// Gets the command that splits the column at its half size.
	/// </summary>
	public static ExtCommand DiagramTableColumnsSplitColumns => CommandManager.Get("CmdKeyDiagramTableColumnsSplitColumns");

	/// <summary>
	/// Gets the command that splits the selected column at its half size and moves the column to the table that has a foreign key reference to the original table.
	/// </summary>
	public static ExtCommand DiagramTableColumnsSplitForeignKeyColumns => CommandManager.Get("CmdKeyDiagramTableColumnsSplitForeignKeyColumns");

	/// <summary>
	/// Gets the command that splits the selected row at half size.
	/// </summary>
	public static ExtCommand DiagramTableSplitRows => CommandManager.Get("CmdKeyDiagramTableSplitRows");

	/// <summary>
	/// Gets the command that merges the selected rows.
	/// </summary>
	public static ExtCommand DiagramTableMergeSiblings => CommandManager.Get("CmdKeyDiagramTableMergeSiblings");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramProcessMoveDefinitionHere".
	/// </summary>
	public static ExtCommand DiagramProcessMoveDefinitionHere => CommandManager.Get("CmdKeyDiagramProcessMoveDefinitionHere");

	/// <summary>
	/// Gets the command that assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public static ExtCommand DiagramProcessSetDefinition => CommandManager.Get("CmdKeyDiagramProcessSetDefinition");

	/// <summary>
	/// Gets the command that instantiates and adds missing content.
	/// </summary>
	public static ExtCommand DiagramProcessShowComplete => CommandManager.Get("CmdKeyDiagramProcessShowComplete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramProcessRemoveLaneSet".
	/// </summary>
	public static ExtCommand DiagramProcessRemoveLaneSet => CommandManager.Get("CmdKeyDiagramProcessRemoveLaneSet");

	/// <summary>
	/// Process data flow lookup; it is separate from DiagramToggleDataFlow.
	/// </summary>
	public static ExtCommand DiagramProcessToggleDataFlow => CommandManager.Get("CmdKeyDiagramProcessToggleDataFlow");

	/// <summary>
	/// Gets the command that shows or hides the sequence flow from the selected gateway to the input gateway.
	/// </summary>
	public static ExtCommand DiagramProcessShowPath => CommandManager.Get("CmdKeyDiagramProcessShowPath");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramInvertEdge".
	/// </summary>
	public static ExtCommand DiagramInvertEdge => CommandManager.Get("CmdKeyDiagramInvertEdge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramToggleComment".
	/// </summary>
	public static ExtCommand DiagramToggleComment => CommandManager.Get("CmdKeyDiagramToggleComment");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramToggleDynDiaCompleteness".
	/// </summary>
	public static ExtCommand DiagramToggleDynDiaCompleteness => CommandManager.Get("CmdKeyDiagramToggleDynDiaCompleteness");

	/// <summary>
	/// Gets the command that toggles the visibility of the connector from task to call element.
	/// </summary>
	public static ExtCommand DiagramToggleDataFlow => CommandManager.Get("CmdKeyDiagramToggleDataFlow");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramCollaborationMoveDefinitionHere".
	/// </summary>
	public static ExtCommand DiagramCollaborationMoveDefinitionHere => CommandManager.Get("CmdKeyDiagramCollaborationMoveDefinitionHere");

	/// <summary>
	/// Gets the command that assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public static ExtCommand DiagramCollaborationSetDefinition => CommandManager.Get("CmdKeyDiagramCollaborationSetDefinition");

	/// <summary>
	/// Gets the command that instantiates and adds missing content.
	/// </summary>
	public static ExtCommand DiagramCollaborationShowComplete => CommandManager.Get("CmdKeyDiagramCollaborationShowComplete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramMaintainRelations".
	/// </summary>
	public static ExtCommand DiagramMaintainRelations => CommandManager.Get("CmdKeyDiagramMaintainRelations");

	/// <summary>
	/// Gets the command that connects the following step with the current one to a sequence flow.
	/// </summary>
	public static ExtCommand DiagramSequenceFlowSplit => CommandManager.Get("CmdKeyDiagramSequenceFlowSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramActivityFlowSplit".
	/// </summary>
	public static ExtCommand DiagramActivityFlowSplit => CommandManager.Get("CmdKeyDiagramActivityFlowSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramEyeDropper".
	/// </summary>
	public static ExtCommand DiagramEyeDropper => CommandManager.Get("CmdKeyDiagramEyeDropper");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramSetDefaultColor".
	/// </summary>
	public static ExtCommand DiagramSetDefaultColor => CommandManager.Get("CmdKeyDiagramSetDefaultColor");

	/// <summary>
	/// Gets the command that toggles the delete state.
	/// </summary>
	public static ExtCommand DiagramLinkDelete => CommandManager.Get("CmdKeyDiagramLinkDelete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramShowCallout".
	/// </summary>
	public static ExtCommand DiagramShowCallout => CommandManager.Get("CmdKeyDiagramShowCallout");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramClearDefinition".
	/// </summary>
	public static ExtCommand DiagramClearDefinition => CommandManager.Get("CmdKeyDiagramClearDefinition");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramClearType".
	/// </summary>
	public static ExtCommand DiagramClearType => CommandManager.Get("CmdKeyDiagramClearType");

	/// <summary>
	/// The key keeps the lower-case "entry" of DiagramConfigCompartmententryId.
	/// </summary>
	public static ExtCommand DiagramConfigCompartmententry => CommandManager.Get("CmdKeyDiagramConfigCompartmententry");

	/// <summary>
	/// Gets the command that refactors the selected master graph object to a diagram element.
	/// </summary>
	public static ExtCommand DiagramRefactoringMasterToNewDiagram => CommandManager.Get("CmdKeyDiagramRefactoringMasterToNewDiagram");

	/// <summary>
	/// Gets the command that refactors the selected diagram element to a subprocess call.
	/// </summary>
	public static ExtCommand DiagramRefactoringSubProcessToCall => CommandManager.Get("CmdKeyDiagramRefactoringSubProcessToCall");

	/// <summary>
	/// Gets the command that refactors the call subprocess to a normal subprocess including all content.
	/// </summary>
	public static ExtCommand DiagramRefactoringCallToSubProcess => CommandManager.Get("CmdKeyDiagramRefactoringCallToSubProcess");

	/// <summary>
	/// Gets the command that creates a global task for the selected task and refactores the selected task into a call task.
	/// </summary>
	public static ExtCommand DiagramRefactoringTaskToGlobalTask => CommandManager.Get("CmdKeyDiagramRefactoringTaskToGlobalTask");

	/// <summary>
	/// Gets the command that refactors the selected diagram element to the general classifier.
	/// </summary>
	public static ExtCommand DiagramRefactoringStructuredClassifierToClassifier => CommandManager.Get("CmdKeyDiagramRefactoringStructuredClassifierToClassifier");

	/// <summary>
	/// Gets the command that refactors the selected diagram element to the structured classifier.
	/// </summary>
	public static ExtCommand DiagramRefactoringClassifierToStructuredClassifier => CommandManager.Get("CmdKeyDiagramRefactoringClassifierToStructuredClassifier");

	/// <summary>
	/// Gets the command that sets the resource Label Orientation to none
	/// </summary>
	public static ExtCommand DiagramResourceOrientationNone => CommandManager.Get("CmdKeyDiagramResourceOrientationNone");

	/// <summary>
	/// Gets the command that sets the resource Label Orientation to horizontal
	/// </summary>
	public static ExtCommand DiagramResourceOrientationHorizontal => CommandManager.Get("CmdKeyDiagramResourceOrientationHorizontal");

	/// <summary>
	/// Gets the command that sets the resource Label Orientation to vertical left
	/// </summary>
	public static ExtCommand DiagramResourceOrientationVerticalLeft => CommandManager.Get("CmdKeyDiagramResourceOrientationVerticalLeft");

	/// <summary>
	/// Gets the command that sets the resource Label Orientation to vertical right
	/// </summary>
	public static ExtCommand DiagramResourceOrientationVerticalRight => CommandManager.Get("CmdKeyDiagramResourceOrientationVerticalRight");

	/// <summary>
	/// Gets the command that sets the resource Label Orientation to vertical left and right
	/// </summary>
	public static ExtCommand DiagramResourceOrientationVerticalLeftRight => CommandManager.Get("CmdKeyDiagramResourceOrientationVerticalLeftRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGCDynLayoutTree".
	/// </summary>
	public static ExtCommand DiagramGCDynLayoutTree => CommandManager.Get("CmdKeyDiagramGCDynLayoutTree");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGCDynLayoutCircle".
	/// </summary>
	public static ExtCommand DiagramGCDynLayoutCircle => CommandManager.Get("CmdKeyDiagramGCDynLayoutCircle");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGCDynLayoutLayer".
	/// </summary>
	public static ExtCommand DiagramGCDynLayoutLayer => CommandManager.Get("CmdKeyDiagramGCDynLayoutLayer");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramRelocate".
	/// </summary>
	public static ExtCommand DiagramRelocate => CommandManager.Get("CmdKeyDiagramRelocate");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGatewaySetType".
	/// </summary>
	public static ExtCommand DiagramGatewaySetType => CommandManager.Get("CmdKeyDiagramGatewaySetType");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramResourceSetType".
	/// </summary>
	public static ExtCommand DiagramResourceSetType => CommandManager.Get("CmdKeyDiagramResourceSetType");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramSubprocessSetType".
	/// </summary>
	public static ExtCommand DiagramSubprocessSetType => CommandManager.Get("CmdKeyDiagramSubprocessSetType");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramSubprocessToggleTriggered".
	/// </summary>
	public static ExtCommand DiagramSubprocessToggleTriggered => CommandManager.Get("CmdKeyDiagramSubprocessToggleTriggered");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramTaskSetType".
	/// </summary>
	public static ExtCommand DiagramTaskSetType => CommandManager.Get("CmdKeyDiagramTaskSetType");

	/// <summary>
	/// The key keeps the "Charx" spelling of its identifier.
	/// </summary>
	public static ExtCommand DiagramActivitySetLoopCharx => CommandManager.Get("CmdKeyDiagramActivitySetLoopCharx");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramActivityToggleCompensation".
	/// </summary>
	public static ExtCommand DiagramActivityToggleCompensation => CommandManager.Get("CmdKeyDiagramActivityToggleCompensation");

	/// <summary>
	/// Gets the command that assigns definitions of selected elements to the current diagram element.
	/// </summary>
	public static ExtCommand DefinitionAssign => CommandManager.Get("CmdKeyDefinitionAssign");

	/// <summary>
	/// Gets the command that reverses the order of the elements in the fifo.
	/// </summary>
	public static ExtCommand DiagramTurnReadDirection => CommandManager.Get("CmdKeyDiagramTurnReadDirection");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramToggleAnnotation".
	/// </summary>
	public static ExtCommand DiagramToggleAnnotation => CommandManager.Get("CmdKeyDiagramToggleAnnotation");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAnnotationNew".
	/// </summary>
	public static ExtCommand DiagramAnnotationNew => CommandManager.Get("CmdKeyDiagramAnnotationNew");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAnnotationDelete".
	/// </summary>
	public static ExtCommand DiagramAnnotationDelete => CommandManager.Get("CmdKeyDiagramAnnotationDelete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAnnotationAnswer".
	/// </summary>
	public static ExtCommand DiagramAnnotationAnswer => CommandManager.Get("CmdKeyDiagramAnnotationAnswer");

	/// <summary>
	/// Gets the command that splits a socket-ball connector to an edge.
	/// </summary>
	public static ExtCommand DiagramSocketBallSplit => CommandManager.Get("CmdKeyDiagramSocketBallSplit");

	/// <summary>
	/// Gets the command that merges an edge to a socket-ball connector.
	/// </summary>
	public static ExtCommand DiagramSocketBallMerge => CommandManager.Get("CmdKeyDiagramSocketBallMerge");

	/// <summary>
	/// Gets the command that expands all nodes.
	/// </summary>
	public static ExtCommand DiagramExpandAll => CommandManager.Get("CmdKeyDiagramExpandAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramCollapseAll".
	/// </summary>
	public static ExtCommand DiagramCollapseAll => CommandManager.Get("CmdKeyDiagramCollapseAll");

	/// <summary>
	/// Gets the command that makes all edges to and from the node visible.
	/// </summary>
	public static ExtCommand DiagramShowThisEdge => CommandManager.Get("CmdKeyDiagramShowThisEdge");

	/// <summary>
	/// Gets the command that hides all edges to and from the node, that is already displayed.
	/// </summary>
	public static ExtCommand DiagramHideThisEdge => CommandManager.Get("CmdKeyDiagramHideThisEdge");

	/// <summary>
	/// Gets the command that makes all edges of this diagram visible.
	/// </summary>
	public static ExtCommand DiagramShowAllEdges => CommandManager.Get("CmdKeyDiagramShowAllEdges");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramHideAllEdges".
	/// </summary>
	public static ExtCommand DiagramHideAllEdges => CommandManager.Get("CmdKeyDiagramHideAllEdges");

	/// <summary>
	/// Gets the command that makes all edges connected to the node visible.
	/// </summary>
	public static ExtCommand DiagramShowConnectedEdges => CommandManager.Get("CmdKeyDiagramShowConnectedEdges");

	/// <summary>
	/// Gets the command that hides all edges connected to the node, that are already displayed.
	/// </summary>
	public static ExtCommand DiagramHideConnectedEdges => CommandManager.Get("CmdKeyDiagramHideConnectedEdges");

	/// <summary>
	/// Gets the command that lets select the input and output pin 
	/// </summary>
	public static ExtCommand DiagramAdjustPins => CommandManager.Get("CmdKeyDiagramAdjustPins");

	/// <summary>
	/// Gets the command that lets select the input and output pin 
	/// </summary>
	public static ExtCommand DiagramEditInterface => CommandManager.Get("CmdKeyDiagramEditInterface");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAddPort".
	/// </summary>
	public static ExtCommand DiagramAddPort => CommandManager.Get("CmdKeyDiagramAddPort");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAddToStartElements".
	/// </summary>
	public static ExtCommand DiagramAddToStartElements => CommandManager.Get("CmdKeyDiagramAddToStartElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramShowAsContainer".
	/// </summary>
	public static ExtCommand DiagramShowAsContainer => CommandManager.Get("CmdKeyDiagramShowAsContainer");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramFindNameInContent".
	/// </summary>
	public static ExtCommand DiagramFindNameInContent => CommandManager.Get("CmdKeyDiagramFindNameInContent");

	/// <summary>
	/// Gets the command that splits the edge to two typed connectors that both end in a socket ball node.
	/// </summary>
	public static ExtCommand DiagramEdgeSplit => CommandManager.Get("CmdKeyDiagramEdgeSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramConnectorMerge".
	/// </summary>
	public static ExtCommand DiagramConnectorMerge => CommandManager.Get("CmdKeyDiagramConnectorMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramUMLSetCard".
	/// </summary>
	public static ExtCommand DiagramUMLSetCard => CommandManager.Get("CmdKeyDiagramUMLSetCard");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramUMLSetAggregationKind".
	/// </summary>
	public static ExtCommand DiagramUMLSetAggregationKind => CommandManager.Get("CmdKeyDiagramUMLSetAggregationKind");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramUMLToggleNavigation".
	/// </summary>
	public static ExtCommand DiagramUMLToggleNavigation => CommandManager.Get("CmdKeyDiagramUMLToggleNavigation");

	/// <summary>
	/// Start of the split/merge/merge-same lookup groups; each key repeats its identifier after
	/// "CmdKey".
	/// </summary>
	public static ExtCommand DiagramGeneralizationSplit => CommandManager.Get("CmdKeyDiagramGeneralizationSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGeneralizationMerge".
	/// </summary>
	public static ExtCommand DiagramGeneralizationMerge => CommandManager.Get("CmdKeyDiagramGeneralizationMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramGeneralizationMergeSame".
	/// </summary>
	public static ExtCommand DiagramGeneralizationMergeSame => CommandManager.Get("CmdKeyDiagramGeneralizationMergeSame");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramDependencySplit".
	/// </summary>
	public static ExtCommand DiagramDependencySplit => CommandManager.Get("CmdKeyDiagramDependencySplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramDependencyMerge".
	/// </summary>
	public static ExtCommand DiagramDependencyMerge => CommandManager.Get("CmdKeyDiagramDependencyMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramDependencyMergeSame".
	/// </summary>
	public static ExtCommand DiagramDependencyMergeSame => CommandManager.Get("CmdKeyDiagramDependencyMergeSame");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramOwnershipSplit".
	/// </summary>
	public static ExtCommand DiagramOwnershipSplit => CommandManager.Get("CmdKeyDiagramOwnershipSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramOwnershipMerge".
	/// </summary>
	public static ExtCommand DiagramOwnershipMerge => CommandManager.Get("CmdKeyDiagramOwnershipMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramOwnershipMergeSame".
	/// </summary>
	public static ExtCommand DiagramOwnershipMergeSame => CommandManager.Get("CmdKeyDiagramOwnershipMergeSame");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAssociationSplit".
	/// </summary>
	public static ExtCommand DiagramAssociationSplit => CommandManager.Get("CmdKeyDiagramAssociationSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAssociationMerge".
	/// </summary>
	public static ExtCommand DiagramAssociationMerge => CommandManager.Get("CmdKeyDiagramAssociationMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAssociationMergeSame".
	/// </summary>
	public static ExtCommand DiagramAssociationMergeSame => CommandManager.Get("CmdKeyDiagramAssociationMergeSame");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramDataSeqFlowSplit".
	/// </summary>
	public static ExtCommand DiagramDataSeqFlowSplit => CommandManager.Get("CmdKeyDiagramDataSeqFlowSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramDataSeqFlowMerge".
	/// </summary>
	public static ExtCommand DiagramDataSeqFlowMerge => CommandManager.Get("CmdKeyDiagramDataSeqFlowMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramAssociationStructureAssign".
	/// </summary>
	public static ExtCommand DiagramAssociationStructureAssign => CommandManager.Get("CmdKeyDiagramAssociationStructureAssign");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramNestContents".
	/// </summary>
	public static ExtCommand DiagramNestContents => CommandManager.Get("CmdKeyDiagramNestContents");

	/// <summary>
	/// Registry lookup by "CmdKeyHdrDiagramMemberCreate", which starts with "Hdr", not "Diagram".
	/// </summary>
	public static ExtCommand HdrDiagramMemberCreate => CommandManager.Get("CmdKeyHdrDiagramMemberCreate");

	/// <summary>
	/// Registry lookup by "CmdKeyTypeAssign".
	/// </summary>
	public static ExtCommand TypeAssign => CommandManager.Get("CmdKeyTypeAssign");

	/// <summary>
	/// Registry lookup by "CmdKeyMoreDefinitions".
	/// </summary>
	public static ExtCommand MoreDefinitions => CommandManager.Get("CmdKeyMoreDefinitions");

	/// <summary>
	/// Registry lookup by "CmdKeyMoreTypes".
	/// </summary>
	public static ExtCommand MoreTypes => CommandManager.Get("CmdKeyMoreTypes");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramOrderRoleProperties".
	/// </summary>
	public static ExtCommand DiagramOrderRoleProperties => CommandManager.Get("CmdKeyDiagramOrderRoleProperties");

	/// <summary>
	/// Registry lookup by "CmdKeyDiagramMiniToolBarAction".
	/// </summary>
	public static ExtCommand DiagramMiniToolBarAction => CommandManager.Get("CmdKeyDiagramMiniToolBarAction");

	/// <summary>
	/// Registry lookup by "CmdKeyDisplayOptions".
	/// </summary>
	public static ExtCommand DisplayOptions => CommandManager.Get("CmdKeyDisplayOptions");

	/// <summary>
	/// First of the DiaDebug lookups, all of the form "CmdKeyDiaDebug" plus a suffix.
	/// </summary>
	public static ExtCommand DiaDebugSysInfo => CommandManager.Get("CmdKeyDiaDebugSysInfo");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugDiaInfo".
	/// </summary>
	public static ExtCommand DiaDebugDiaInfo => CommandManager.Get("CmdKeyDiaDebugDiaInfo");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugAllEdges".
	/// </summary>
	public static ExtCommand DiaDebugAllEdges => CommandManager.Get("CmdKeyDiaDebugAllEdges");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugAllNodes".
	/// </summary>
	public static ExtCommand DiaDebugAllNodes => CommandManager.Get("CmdKeyDiaDebugAllNodes");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugAllElements".
	/// </summary>
	public static ExtCommand DiaDebugAllElements => CommandManager.Get("CmdKeyDiaDebugAllElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugSelElements".
	/// </summary>
	public static ExtCommand DiaDebugSelElements => CommandManager.Get("CmdKeyDiaDebugSelElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugDiaContents".
	/// </summary>
	public static ExtCommand DiaDebugDiaContents => CommandManager.Get("CmdKeyDiaDebugDiaContents");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugDiaRefresh"; this is not the Refresh command.
	/// </summary>
	public static ExtCommand DiaDebugDiaRefresh => CommandManager.Get("CmdKeyDiaDebugDiaRefresh");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugDiaUndo"; this is not the Undo command.
	/// </summary>
	public static ExtCommand DiaDebugDiaUndo => CommandManager.Get("CmdKeyDiaDebugDiaUndo");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugDiaRedo"; this is not the Redo command.
	/// </summary>
	public static ExtCommand DiaDebugDiaRedo => CommandManager.Get("CmdKeyDiaDebugDiaRedo");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugImageMapsOn".
	/// </summary>
	public static ExtCommand DiaDebugImageMapsOn => CommandManager.Get("CmdKeyDiaDebugImageMapsOn");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugImageMapsOff".
	/// </summary>
	public static ExtCommand DiaDebugImageMapsOff => CommandManager.Get("CmdKeyDiaDebugImageMapsOff");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugViewChen".
	/// </summary>
	public static ExtCommand DiaDebugViewChen => CommandManager.Get("CmdKeyDiaDebugViewChen");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugViewDSA".
	/// </summary>
	public static ExtCommand DiaDebugViewDSA => CommandManager.Get("CmdKeyDiaDebugViewDSA");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugViewJM".
	/// </summary>
	public static ExtCommand DiaDebugViewJM => CommandManager.Get("CmdKeyDiaDebugViewJM");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugViewSERM".
	/// </summary>
	public static ExtCommand DiaDebugViewSERM => CommandManager.Get("CmdKeyDiaDebugViewSERM");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebugViewUML".
	/// </summary>
	public static ExtCommand DiaDebugViewUML => CommandManager.Get("CmdKeyDiaDebugViewUML");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebug1".
	/// </summary>
	public static ExtCommand DiaDebug1 => CommandManager.Get("CmdKeyDiaDebug1");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebug2".
	/// </summary>
	public static ExtCommand DiaDebug2 => CommandManager.Get("CmdKeyDiaDebug2");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebug3".
	/// </summary>
	public static ExtCommand DiaDebug3 => CommandManager.Get("CmdKeyDiaDebug3");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDebug4".
	/// </summary>
	public static ExtCommand DiaDebug4 => CommandManager.Get("CmdKeyDiaDebug4");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpDiagramLeft".
	/// </summary>
	public static ExtCommand DiaDiffJumpDiagramLeft => CommandManager.Get("CmdKeyDiaDiffJumpDiagramLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpDiagramRight".
	/// </summary>
	public static ExtCommand DiaDiffJumpDiagramRight => CommandManager.Get("CmdKeyDiaDiffJumpDiagramRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpElementLeft".
	/// </summary>
	public static ExtCommand DiaDiffJumpElementLeft => CommandManager.Get("CmdKeyDiaDiffJumpElementLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpElementRight".
	/// </summary>
	public static ExtCommand DiaDiffJumpElementRight => CommandManager.Get("CmdKeyDiaDiffJumpElementRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpCompareLeft".
	/// </summary>
	public static ExtCommand DiaDiffJumpCompareLeft => CommandManager.Get("CmdKeyDiaDiffJumpCompareLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiaDiffJumpCompareRight".
	/// </summary>
	public static ExtCommand DiaDiffJumpCompareRight => CommandManager.Get("CmdKeyDiaDiffJumpCompareRight");

	/// <summary>
	/// Registry lookup by "CmdKeyToNodeWithCompartments".
	/// </summary>
	public static ExtCommand ToNodeWithCompartments => CommandManager.Get("CmdKeyToNodeWithCompartments");

	/// <summary>
	/// Registry lookup by "CmdKeyToNodeWithNodesContent".
	/// </summary>
	public static ExtCommand ToNodeWithNodesContent => CommandManager.Get("CmdKeyToNodeWithNodesContent");

	/// <summary>
	/// The key keeps the "Repesentation" spelling of its identifier; a lookup with a different
	/// spelling would not match it.
	/// </summary>
	public static ExtCommand CopyDiagramRepesentation => CommandManager.Get("CmdKeyCopyDiagramRepesentation");

	/// <summary>
	/// Registry lookup by "CmdKeyPasteDiagramRepesentation", with the same spelling as the copy
	/// key.
	/// </summary>
	public static ExtCommand PasteDiagramRepesentation => CommandManager.Get("CmdKeyPasteDiagramRepesentation");

	/// <summary>
	/// Gets the command that brings the selected element to front.
	/// </summary>
	public static ExtCommand ElementToForeground => CommandManager.Get("CmdKeyElementToForeground");

	/// <summary>
	/// Gets the command that sends the selected element to back.
	/// </summary>
	public static ExtCommand ElementToBackground => CommandManager.Get("CmdKeyElementToBackground");

	/// <summary>
	/// Gets the command that sets the opacity of the selected element.
	/// </summary>
	public static ExtCommand ElementOpacity => CommandManager.Get("CmdKeyElementOpacity");

	/// <summary>
	/// Gets the command that displays the attachment as node.
	/// </summary>
	public static ExtCommand AttachmentDisplayAsNode => CommandManager.Get("CmdKeyAttachmentDisplayAsNode");

	/// <summary>
	/// Gets the command that displays the attachment as picture.
	/// </summary>
	public static ExtCommand AttachmentDisplayAsPicture => CommandManager.Get("CmdKeyAttachmentDisplayAsPicture");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes left.
	/// </summary>
	public static ExtCommand NodeTextAlignLeft => CommandManager.Get("CmdKeyNodeTextAlignLeft");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes horizontally centered.
	/// </summary>
	public static ExtCommand NodeTextAlignHorCenter => CommandManager.Get("CmdKeyNodeTextAlignHorCenter");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes right.
	/// </summary>
	public static ExtCommand NodeTextAlignRight => CommandManager.Get("CmdKeyNodeTextAlignRight");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes top.
	/// </summary>
	public static ExtCommand NodeTextAlignTop => CommandManager.Get("CmdKeyNodeTextAlignTop");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes vertically centered.
	/// </summary>
	public static ExtCommand NodeTextAlignVerCenter => CommandManager.Get("CmdKeyNodeTextAlignVerCenter");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes bottom.
	/// </summary>
	public static ExtCommand NodeTextAlignBottom => CommandManager.Get("CmdKeyNodeTextAlignBottom");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes left and top.
	/// </summary>
	public static ExtCommand NodeTextAlignLeftTop => CommandManager.Get("CmdKeyNodeTextAlignLeftTop");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes left and vertically centered.
	/// </summary>
	public static ExtCommand NodeTextAlignLeftCenter => CommandManager.Get("CmdKeyNodeTextAlignLeftCenter");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes left and bottom.
	/// </summary>
	public static ExtCommand NodeTextAlignLeftBottom => CommandManager.Get("CmdKeyNodeTextAlignLeftBottom");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes horizontally and vertically centered to top.
	/// </summary>
	public static ExtCommand NodeTextAlignCenterTop => CommandManager.Get("CmdKeyNodeTextAlignCenterTop");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes horizontally and vertically centered.
	/// </summary>
	public static ExtCommand NodeTextAlignCenterCenter => CommandManager.Get("CmdKeyNodeTextAlignCenterCenter");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes horizontally and vertically centered to bottom.
	/// </summary>
	public static ExtCommand NodeTextAlignCenterBottom => CommandManager.Get("CmdKeyNodeTextAlignCenterBottom");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes right and top.
	/// </summary>
	public static ExtCommand NodeTextAlignRightTop => CommandManager.Get("CmdKeyNodeTextAlignRightTop");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes right and vertically centered.
	/// </summary>
	public static ExtCommand NodeTextAlignRightCenter => CommandManager.Get("CmdKeyNodeTextAlignRightCenter");

	/// <summary>
	/// Gets the command that aligns the text of the selected nodes right and bottom.
	/// </summary>
	public static ExtCommand NodeTextAlignRightBottom => CommandManager.Get("CmdKeyNodeTextAlignRightBottom");

	# region diff

	/// <summary>
	/// First lookup in the diff region; every key here begins with "CmdKeyDiff".
	/// </summary>
	public static ExtCommand DiffAddRootElements => CommandManager.Get("CmdKeyDiffAddRootElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffAssignFileTypes".
	/// </summary>
	public static ExtCommand DiffAssignFileTypes => CommandManager.Get("CmdKeyDiffAssignFileTypes");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffCompare".
	/// </summary>
	public static ExtCommand DiffCompare => CommandManager.Get("CmdKeyDiffCompare");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffCompareConfiguration".
	/// </summary>
	public static ExtCommand DiffCompareConfiguration => CommandManager.Get("CmdKeyDiffCompareConfiguration");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffCompareModelContent".
	/// </summary>
	public static ExtCommand DiffCompareModelContent => CommandManager.Get("CmdKeyDiffCompareModelContent");

	/// <summary>
	/// Gets the command that activate diff mode.
	/// </summary>
	public static ExtCommand DiffModeDiff => CommandManager.Get("CmdKeyDiffModeDiff");

	/// <summary>
	/// Gets the command that activate merge mode.
	/// </summary>
	public static ExtCommand DiffModeMerge => CommandManager.Get("CmdKeyDiffModeMerge");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterDlg".
	/// </summary>
	public static ExtCommand DiffFilterDlg => CommandManager.Get("CmdKeyDiffFilterDlg");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterRefresh".
	/// </summary>
	public static ExtCommand DiffFilterRefresh => CommandManager.Get("CmdKeyDiffFilterRefresh");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterEqual".
	/// </summary>
	public static ExtCommand DiffFilterEqual => CommandManager.Get("CmdKeyDiffFilterEqual");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterNotEqual".
	/// </summary>
	public static ExtCommand DiffFilterNotEqual => CommandManager.Get("CmdKeyDiffFilterNotEqual");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterLeft".
	/// </summary>
	public static ExtCommand DiffFilterLeft => CommandManager.Get("CmdKeyDiffFilterLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterRight".
	/// </summary>
	public static ExtCommand DiffFilterRight => CommandManager.Get("CmdKeyDiffFilterRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterUnresolved".
	/// </summary>
	public static ExtCommand DiffFilterUnresolved => CommandManager.Get("CmdKeyDiffFilterUnresolved");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterResolved".
	/// </summary>
	public static ExtCommand DiffFilterResolved => CommandManager.Get("CmdKeyDiffFilterResolved");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterToCreate".
	/// </summary>
	public static ExtCommand DiffFilterToCreate => CommandManager.Get("CmdKeyDiffFilterToCreate");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterToDelete".
	/// </summary>
	public static ExtCommand DiffFilterToDelete => CommandManager.Get("CmdKeyDiffFilterToDelete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterModified".
	/// </summary>
	public static ExtCommand DiffFilterModified => CommandManager.Get("CmdKeyDiffFilterModified");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterPropModified".
	/// </summary>
	public static ExtCommand DiffFilterPropModified => CommandManager.Get("CmdKeyDiffFilterPropModified");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterPropOnlyLeftOrRight".
	/// </summary>
	public static ExtCommand DiffFilterPropOnlyLeftOrRight => CommandManager.Get("CmdKeyDiffFilterPropOnlyLeftOrRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffFilterWarning".
	/// </summary>
	public static ExtCommand DiffFilterWarning => CommandManager.Get("CmdKeyDiffFilterWarning");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffExportDdl".
	/// </summary>
	public static ExtCommand DiffExportDdl => CommandManager.Get("CmdKeyDiffExportDdl");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffLoadPreset".
	/// </summary>
	public static ExtCommand DiffLoadPreset => CommandManager.Get("CmdKeyDiffLoadPreset");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffOpenWindow".
	/// </summary>
	public static ExtCommand DiffOpenWindow => CommandManager.Get("CmdKeyDiffOpenWindow");

	/// <summary>
	/// Gets the command that shows search field.
	/// </summary>
	public static ExtCommand DiffSearchInTree => CommandManager.Get("CmdKeyDiffSearchInTree");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMatchAllUuids".
	/// </summary>
	public static ExtCommand DiffMatchAllUuids => CommandManager.Get("CmdKeyDiffMatchAllUuids");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSetRightModelElement".
	/// </summary>
	public static ExtCommand DiffSetRightModelElement => CommandManager.Get("CmdKeyDiffSetRightModelElement");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowAll".
	/// </summary>
	public static ExtCommand DiffShowAll => CommandManager.Get("CmdKeyDiffShowAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffCollapseAll".
	/// </summary>
	public static ExtCommand DiffCollapseAll => CommandManager.Get("CmdKeyDiffCollapseAll");

	/// <summary>
	/// Gets the command that hides the selected node in the tree.
	/// </summary>
	public static ExtCommand DiffHideNode => CommandManager.Get("CmdKeyDiffHideNode");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideThisDescription".
	/// </summary>
	public static ExtCommand DiffHideThisDescription => CommandManager.Get("CmdKeyDiffHideThisDescription");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideProp".
	/// </summary>
	public static ExtCommand DiffHideProp => CommandManager.Get("CmdKeyDiffHideProp");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideDesc".
	/// </summary>
	public static ExtCommand DiffHideDesc => CommandManager.Get("CmdKeyDiffHideDesc");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideElProp".
	/// </summary>
	public static ExtCommand DiffHideElProp => CommandManager.Get("CmdKeyDiffHideElProp");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideElDesc".
	/// </summary>
	public static ExtCommand DiffHideElDesc => CommandManager.Get("CmdKeyDiffHideElDesc");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowTextDiff".
	/// </summary>
	public static ExtCommand DiffShowTextDiff => CommandManager.Get("CmdKeyDiffShowTextDiff");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffConnect".
	/// </summary>
	public static ExtCommand DiffConnect => CommandManager.Get("CmdKeyDiffConnect");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffDisconnect".
	/// </summary>
	public static ExtCommand DiffDisconnect => CommandManager.Get("CmdKeyDiffDisconnect");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffJumpToRightOwner".
	/// </summary>
	public static ExtCommand DiffJumpToRightOwner => CommandManager.Get("CmdKeyDiffJumpToRightOwner");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffJumpToRightModel".
	/// </summary>
	public static ExtCommand DiffJumpToRightModel => CommandManager.Get("CmdKeyDiffJumpToRightModel");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffJumpToRightModelRef".
	/// </summary>
	public static ExtCommand DiffJumpToRightModelRef => CommandManager.Get("CmdKeyDiffJumpToRightModelRef");

	/// <summary>
	/// The key uses the "Mergeable" spelling of its identifier.
	/// </summary>
	public static ExtCommand DiffFilterNotMergeable => CommandManager.Get("CmdKeyDiffFilterNotMergeable");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffTreeTakeThisGroup".
	/// </summary>
	public static ExtCommand DiffTreeTakeThisGroup => CommandManager.Get("CmdKeyDiffTreeTakeThisGroup");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffTreeTakeThisSelectAll".
	/// </summary>
	public static ExtCommand DiffTreeTakeThisSelectAll => CommandManager.Get("CmdKeyDiffTreeTakeThisSelectAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffTreeTakeThisDeselectAll".
	/// </summary>
	public static ExtCommand DiffTreeTakeThisDeselectAll => CommandManager.Get("CmdKeyDiffTreeTakeThisDeselectAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffTreeTakeThisBranchSelectAll".
	/// </summary>
	public static ExtCommand DiffTreeTakeThisBranchSelectAll => CommandManager.Get("CmdKeyDiffTreeTakeThisBranchSelectAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffTreeTakeThisBranchDeselectAll".
	/// </summary>
	public static ExtCommand DiffTreeTakeThisBranchDeselectAll => CommandManager.Get("CmdKeyDiffTreeTakeThisBranchDeselectAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeToLeft".
	/// </summary>
	public static ExtCommand DiffMergeToLeft => CommandManager.Get("CmdKeyDiffMergeToLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideElementType".
	/// </summary>
	public static ExtCommand DiffHideElementType => CommandManager.Get("CmdKeyDiffHideElementType");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideMMTextValue".
	/// </summary>
	public static ExtCommand DiffHideMMTextValue => CommandManager.Get("CmdKeyDiffHideMMTextValue");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffHideStereotype".
	/// </summary>
	public static ExtCommand DiffHideStereotype => CommandManager.Get("CmdKeyDiffHideStereotype");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeAll".
	/// </summary>
	public static ExtCommand DiffMergeAll => CommandManager.Get("CmdKeyDiffMergeAll");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffCancel".
	/// </summary>
	public static ExtCommand DiffCancel => CommandManager.Get("CmdKeyDiffCancel");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeLog".
	/// </summary>
	public static ExtCommand DiffMergeLog => CommandManager.Get("CmdKeyDiffMergeLog");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugAllReferencedToResultRegion".
	/// </summary>
	public static ExtCommand DiffMergeDebugAllReferencedToResultRegion => CommandManager.Get("CmdKeyDiffMergeDebugAllReferencedToResultRegion");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugSelectAllReferenced".
	/// </summary>
	public static ExtCommand DiffMergeDebugSelectAllReferenced => CommandManager.Get("CmdKeyDiffMergeDebugSelectAllReferenced");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugAllReferencerToResultRegion".
	/// </summary>
	public static ExtCommand DiffMergeDebugAllReferencerToResultRegion => CommandManager.Get("CmdKeyDiffMergeDebugAllReferencerToResultRegion");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugSelectAllReferencer".
	/// </summary>
	public static ExtCommand DiffMergeDebugSelectAllReferencer => CommandManager.Get("CmdKeyDiffMergeDebugSelectAllReferencer");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugShowArgDiffNodeLeft".
	/// </summary>
	public static ExtCommand DiffMergeDebugShowArgDiffNodeLeft => CommandManager.Get("CmdKeyDiffMergeDebugShowArgDiffNodeLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffMergeDebugShowArgDiffNodeRight".
	/// </summary>
	public static ExtCommand DiffMergeDebugShowArgDiffNodeRight => CommandManager.Get("CmdKeyDiffMergeDebugShowArgDiffNodeRight");

	/// <summary>
	/// The key uses the "Mergables" spelling, unlike DiffFilterNotMergeable.
	/// </summary>
	public static ExtCommand DiffDeselectNotMergables => CommandManager.Get("CmdKeyDiffDeselectNotMergables");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffExpandRootElements".
	/// </summary>
	public static ExtCommand DiffExpandRootElements => CommandManager.Get("CmdKeyDiffExpandRootElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffRemoveRootElements".
	/// </summary>
	public static ExtCommand DiffRemoveRootElements => CommandManager.Get("CmdKeyDiffRemoveRootElements");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffResolveConflict".
	/// </summary>
	public static ExtCommand DiffResolveConflict => CommandManager.Get("CmdKeyDiffResolveConflict");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSelectChangeSetsLeft".
	/// </summary>
	public static ExtCommand DiffSelectChangeSetsLeft => CommandManager.Get("CmdKeyDiffSelectChangeSetsLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSelectChangeSetsRight".
	/// </summary>
	public static ExtCommand DiffSelectChangeSetsRight => CommandManager.Get("CmdKeyDiffSelectChangeSetsRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSelectSearchesLeft".
	/// </summary>
	public static ExtCommand DiffSelectSearchesLeft => CommandManager.Get("CmdKeyDiffSelectSearchesLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSelectSearchesRight".
	/// </summary>
	public static ExtCommand DiffSelectSearchesRight => CommandManager.Get("CmdKeyDiffSelectSearchesRight");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffSelectSection".
	/// </summary>
	public static ExtCommand DiffSelectSection => CommandManager.Get("CmdKeyDiffSelectSection");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowConflict".
	/// </summary>
	public static ExtCommand DiffShowConflict => CommandManager.Get("CmdKeyDiffShowConflict");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowWarning".
	/// </summary>
	public static ExtCommand DiffShowWarning => CommandManager.Get("CmdKeyDiffShowWarning");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowCreate".
	/// </summary>
	public static ExtCommand DiffShowCreate => CommandManager.Get("CmdKeyDiffShowCreate");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowDelete".
	/// </summary>
	public static ExtCommand DiffShowDelete => CommandManager.Get("CmdKeyDiffShowDelete");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffShowChange".
	/// </summary>
	public static ExtCommand DiffShowChange => CommandManager.Get("CmdKeyDiffShowChange");

	/// <summary>
	/// Registry lookup by "CmdKeyDiffRefTime".
	/// </summary>
	public static ExtCommand DiffRefTime => CommandManager.Get("CmdKeyDiffRefTime");

	# endregion diff

	/// <summary>
	/// Registry lookup by "CmdKeyAddDependency".
	/// </summary>
	public static ExtCommand AddDependency => CommandManager.Get("CmdKeyAddDependency");

	/// <summary>
	/// Registry lookup by "CmdKeyAdjustCombinedView".
	/// </summary>
	public static ExtCommand AdjustCombinedView => CommandManager.Get("CmdKeyAdjustCombinedView");

	/// <summary>
	/// Registry lookup by "CmdKeyAdminLogin".
	/// </summary>
	public static ExtCommand AdminLogin => CommandManager.Get("CmdKeyAdminLogin");

	/// <summary>
	/// Registry lookup by "CmdKeyAdminLogout".
	/// </summary>
	public static ExtCommand AdminLogout => CommandManager.Get("CmdKeyAdminLogout");

	/// <summary>
	/// Registry lookup by "CmdKeyAdminToggleLogin".
	/// </summary>
	public static ExtCommand AdminToggleLogin => CommandManager.Get("CmdKeyAdminToggleLogin");

	/// <summary>
	/// Registry lookup by "CmdKeyApplConfEdit".
	/// </summary>
	public static ExtCommand ApplConfEdit => CommandManager.Get("CmdKeyApplConfEdit");

	/// <summary>
	/// Gets the command that displays the attachment of selected element if one exists.
	/// </summary>
	public static ExtCommand Attachment => CommandManager.Get("CmdKeyAttachment");

	/// <summary>
	/// Registry lookup by "CmdKeyAttachmentExportToFile".
	/// </summary>
	public static ExtCommand AttachmentExportToFile => CommandManager.Get("CmdKeyAttachmentExportToFile");

	/// <summary>
	/// Gets the command that asks to import a file as attachment into the selected element.
	/// </summary>
	public static ExtCommand AttachmentImport => CommandManager.Get("CmdKeyAttachmentImport");

	/// <summary>
	/// Gets the command that asks to import a file as new version of an existing attachment into the selected element.
	/// </summary>
	public static ExtCommand AttachmentReplace => CommandManager.Get("CmdKeyAttachmentReplace");

	/// <summary>
	/// Gets the command that continues a previously stopped search.
	/// </summary>
	public static ExtCommand Bookmark => CommandManager.Get("CmdKeyBookmark");

	/// <summary>
	/// Registry lookup by "CmdKeyBookmarksRemove".
	/// </summary>
	public static ExtCommand BookmarksRemove => CommandManager.Get("CmdKeyBookmarksRemove");

	/// <summary>
	/// Registry lookup by "CmdKeyBookmarksRemoveAll".
	/// </summary>
	public static ExtCommand BookmarksRemoveAll => CommandManager.Get("CmdKeyBookmarksRemoveAll");

	/// <summary>
	/// Gets the command that displays a dialog to change the default password, to set/remove a password or to set/remove masterpassword.
	/// </summary>
	public static ExtCommand ChangePassword => CommandManager.Get("CmdKeyChangePassword");

	/// <summary>
	/// Registry lookup by "CmdKeyChildrenCollapse".
	/// </summary>
	public static ExtCommand ChildrenCollapse => CommandManager.Get("CmdKeyChildrenCollapse");

	/// <summary>
	/// Registry lookup by "CmdKeyChildrenExpand".
	/// </summary>
	public static ExtCommand ChildrenExpand => CommandManager.Get("CmdKeyChildrenExpand");

	/// <summary>
	/// Registry lookup by "CmdKeyCSDetailsAdoptAsStandard".
	/// </summary>
	public static ExtCommand CSDetailsAdoptAsStandard => CommandManager.Get("CmdKeyCSDetailsAdoptAsStandard");

	/// <summary>
	/// Registry lookup by "CmdKeyCSDetailsRestoreStandard".
	/// </summary>
	public static ExtCommand CSDetailsRestoreStandard => CommandManager.Get("CmdKeyCSDetailsRestoreStandard");

	/// <summary>
	/// Registry lookup by "CmdKeyCSShowOperation".
	/// </summary>
	public static ExtCommand CSShowOperation => CommandManager.Get("CmdKeyCSShowOperation");

	/// <summary>
	/// Gets the command that opens an editor to create a new changeset containing all selected operations.
	/// </summary>
	public static ExtCommand CSOperationsToNewChangeset => CommandManager.Get("CmdKeyCSOperationsToNewChangeset");

	/// <summary>
	/// Registry lookup by "CmdKeyCSOperationsToActiveChangeset".
	/// </summary>
	public static ExtCommand CSOperationsToActiveChangeset => CommandManager.Get("CmdKeyCSOperationsToActiveChangeset");

	/// <summary>
	/// Gets the command that opens an editor to create a new changeset containing all selected changesets.
	/// </summary>
	public static ExtCommand ChangeSetJoin => CommandManager.Get("CmdKeyChangeSetJoin");

	/// <summary>
	/// Registry lookup by "CmdKeyModifyChangeSet".
	/// </summary>
	public static ExtCommand ModifyChangeSet => CommandManager.Get("CmdKeyModifyChangeSet");

	/// <summary>
	/// Registry lookup by "CmdKeyCompareModels".
	/// </summary>
	public static ExtCommand CompareModels => CommandManager.Get("CmdKeyCompareModels");

	/// <summary>
	/// Registry lookup by "CmdKeyCompletelySynchronizeThis".
	/// </summary>
	public static ExtCommand CompletelySynchronizeThis => CommandManager.Get("CmdKeyCompletelySynchronizeThis");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigCreateProperty".
	/// </summary>
	public static ExtCommand ConfigCreateProperty => CommandManager.Get("CmdKeyConfigCreateProperty");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigureChangeSets".
	/// </summary>
	public static ExtCommand ConfigureChangeSets => CommandManager.Get("CmdKeyConfigureChangeSets");

	/// <summary>
	/// Gets the command that copies the selected ModelTree-nodes or the selected Diagram-elements to a buffer.
	/// </summary>
	public static ExtCommand Copy => CommandManager.Get("CmdKeyCopy");

	/// <summary>
	/// Gets the command that copies date and time of selected element to a buffer.
	/// </summary>
	public static ExtCommand CopyDateAndTime => CommandManager.Get("CmdKeyCopyDateAndTime");

	/// <summary>
	/// Registry lookup by "CmdKeyCopyLink".
	/// </summary>
	public static ExtCommand CopyLink => CommandManager.Get("CmdKeyCopyLink");

	/// <summary>
	/// Registry lookup by "CmdKeyCopyPrimaryDocToClipboard".
	/// </summary>
	public static ExtCommand CopyPrimaryDocToClipboard => CommandManager.Get("CmdKeyCopyPrimaryDocToClipboard");

	/// <summary>
	/// Gets the command that copies the complete table to a buffer.
	/// </summary>
	public static ExtCommand CopyTable => CommandManager.Get("CmdKeyCopyTable");

	/// <summary>
	/// Gets the command that copies the selected table rows to a buffer.
	/// </summary>
	public static ExtCommand CopyTableSelected => CommandManager.Get("CmdKeyCopyTableSelected");

	/// <summary>
	/// Gets the command that creates a separated technical element with an identical representation.
	/// </summary>
	public static ExtCommand CreateReference => CommandManager.Get("CmdKeyCreateReference");

	/// <summary>
	/// Gets the command that cut the selected ModelTree-nodes
	/// </summary>
	public static ExtCommand Cut => CommandManager.Get("CmdKeyCut");

	/// <summary>
	/// Gets the command that toggles the active status of dynamic diagram definition that ignores upper/lower case letters.
	/// </summary>
	public static ExtCommand DBCaseSensitivity => CommandManager.Get("CmdKeyDBCaseSensitivity");

	/// <summary>
	/// Gets the command that displays the elements in database model that do not match to any elements in the entity-relationship model.
	/// </summary>
	public static ExtCommand DBDisplayAllElementsInTargetDBModel => CommandManager.Get("CmdKeyDBDisplayAllElementsInTargetDBModel");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManSelect".
	/// </summary>
	public static ExtCommand DBManSelect => CommandManager.Get("CmdKeyDBManSelect");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManConfig".
	/// </summary>
	public static ExtCommand DBManConfig => CommandManager.Get("CmdKeyDBManConfig");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManRefreshSource".
	/// </summary>
	public static ExtCommand DBManRefreshSource => CommandManager.Get("CmdKeyDBManRefreshSource");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManNew".
	/// </summary>
	public static ExtCommand DBManNew => CommandManager.Get("CmdKeyDBManNew");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManReplace".
	/// </summary>
	public static ExtCommand DBManReplace => CommandManager.Get("CmdKeyDBManReplace");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManDDL".
	/// </summary>
	public static ExtCommand DBManDDL => CommandManager.Get("CmdKeyDBManDDL");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManDiff".
	/// </summary>
	public static ExtCommand DBManDiff => CommandManager.Get("CmdKeyDBManDiff");

	/// <summary>
	/// Registry lookup by "CmdKeyDBManDDLExport".
	/// </summary>
	public static ExtCommand DBManDDLExport => CommandManager.Get("CmdKeyDBManDDLExport");

	/// <summary>
	/// The key uses "Ddl" casing; a lookup with different casing would use different text.
	/// </summary>
	public static ExtCommand DdlExport => CommandManager.Get("CmdKeyDdlExport");

	/// <summary>
	/// Registry lookup by "CmdKeyDdlExportExt".
	/// </summary>
	public static ExtCommand DdlExportExt => CommandManager.Get("CmdKeyDdlExportExt");

	/// <summary>
	/// Registry lookup by "CmdKeyDdlImport".
	/// </summary>
	public static ExtCommand DdlImport => CommandManager.Get("CmdKeyDdlImport");

	/// <summary>
	/// Gets the command that deletes selected element from model.
	/// </summary>
	public static ExtCommand Delete => CommandManager.Get("CmdKeyDelete");

	/// <summary>
	/// Registry lookup by "CmdKeyDeleteChangeSets".
	/// </summary>
	public static ExtCommand DeleteChangeSets => CommandManager.Get("CmdKeyDeleteChangeSets");

	/// <summary>
	/// Registry lookup by "CmdKeyDepMatrixIn".
	/// </summary>
	public static ExtCommand DepMatrixIn => CommandManager.Get("CmdKeyDepMatrixIn");

	/// <summary>
	/// Registry lookup by "CmdKeyDepMatrixOut".
	/// </summary>
	public static ExtCommand DepMatrixOut => CommandManager.Get("CmdKeyDepMatrixOut");

	/// <summary>
	/// Registry lookup by "CmdKeyDepMappingERDB".
	/// </summary>
	public static ExtCommand DepMappingERDB => CommandManager.Get("CmdKeyDepMappingERDB");

	/// <summary>
	/// Gets the command that creates test data items to the decision table.
	/// </summary>
	public static ExtCommand DmnTestDataTemplate => CommandManager.Get("CmdKeyDmnTestDataTemplate");

	/// <summary>
	/// Gets the command that adjusts variable and Hit Policy of the decision table to match the rule or test data table.
	/// </summary>
	public static ExtCommand DmnTestDataAdjust => CommandManager.Get("CmdKeyDmnTestDataAdjust");

	/// <summary>
	/// Gets the command that verifies the decision table.
	/// </summary>
	public static ExtCommand DmnVerify => CommandManager.Get("CmdKeyDmnVerify");

	/// <summary>
	/// Gets the command that opens a dialog to determine the simulation method of the decision table.
	/// </summary>
	public static ExtCommand DmnConfigSimulation => CommandManager.Get("CmdKeyDmnConfigSimulation");

	/// <summary>
	/// Registry lookup by "CmdKeyDummy".
	/// </summary>
	public static ExtCommand Dummy => CommandManager.Get("CmdKeyDummy");

	/// <summary>
	/// Registry lookup by "CmdKeyDuplicateElement".
	/// </summary>
	public static ExtCommand DuplicateElement => CommandManager.Get("CmdKeyDuplicateElement");

	/// <summary>
	/// Registry lookup by "CmdKeyDuplicateNode".
	/// </summary>
	public static ExtCommand DuplicateNode => CommandManager.Get("CmdKeyDuplicateNode");

	/// <summary>
	/// Gets the command that determines complete edges and node representations for entity relationship model.
	/// </summary>
	public static ExtCommand DBViewComplete => CommandManager.Get("CmdKeyDBViewComplete");

	/// <summary>
	/// Gets the command that determines complete edges and node representations for query model.
	/// </summary>
	public static ExtCommand ERViewComplete => CommandManager.Get("CmdKeyERViewComplete");

	/// <summary>
	/// Registry lookup by "CmdKeyEditDeclaration".
	/// </summary>
	public static ExtCommand EditDeclaration => CommandManager.Get("CmdKeyEditDeclaration");

	/// <summary>
	/// Gets the command that closes the programm.
	/// </summary>
	public static ExtCommand Exit => CommandManager.Get("CmdKeyExit");

	/// <summary>
	/// Gets the command that opens all model tree nodes.
	/// </summary>
	public static ExtCommand ExpandAllNodes => CommandManager.Get("CmdKeyExpandAllNodes");

	/// <summary>
	/// Gets the command that closes all model tree nodes.
	/// </summary>
	public static ExtCommand CollapseAllNodes => CommandManager.Get("CmdKeyCollapseAllNodes");

	/// <summary>
	/// Registry lookup by "CmdKeyExportFile".
	/// </summary>
	public static ExtCommand ExportFile => CommandManager.Get("CmdKeyExportFile");

	/// <summary>
	/// Registry lookup by "CmdKeyExportFileRecursive".
	/// </summary>
	public static ExtCommand ExportFileRecursive => CommandManager.Get("CmdKeyExportFileRecursive");

	/// <summary>
	/// Registry lookup by "CmdKeyExportLocalModel".
	/// </summary>
	public static ExtCommand ExportLocalModel => CommandManager.Get("CmdKeyExportLocalModel");

	/// <summary>
	/// Gets the command that exports all dynamic diagrams of the current repository that use the given template as definition.
	/// </summary>
	public static ExtCommand ExportTemplate => CommandManager.Get("CmdKeyExportTemplate");

	/// <summary>
	/// Gets the command that exports the current repository to a model file
	/// </summary>
	public static ExtCommand ExportRepository => CommandManager.Get("CmdKeyExportRepository");

	/// <summary>
	/// Registry lookup by "CmdKeyExportToExcel".
	/// </summary>
	public static ExtCommand ExportToExcel => CommandManager.Get("CmdKeyExportToExcel");

	/// <summary>
	/// Registry lookup by "CmdKeyExportDiffToExcel".
	/// </summary>
	public static ExtCommand ExportDiffToExcel => CommandManager.Get("CmdKeyExportDiffToExcel");

	/// <summary>
	/// Registry lookup by "CmdKeyFind".
	/// </summary>
	public static ExtCommand Find => CommandManager.Get("CmdKeyFind");

	/// <summary>
	/// Registry lookup by "CmdKeyFindDiagramsWithAnnotations".
	/// </summary>
	public static ExtCommand FindDiagramsWithAnnotations => CommandManager.Get("CmdKeyFindDiagramsWithAnnotations");

	/// <summary>
	/// Registry lookup by "CmdKeyFindModelElementsWithoutTranslation".
	/// </summary>
	public static ExtCommand FindModelElementsWithoutTranslation => CommandManager.Get("CmdKeyFindModelElementsWithoutTranslation");

	/// <summary>
	/// Registry lookup by "CmdKeyFindModelElementsWithDeprecatedTranslation".
	/// </summary>
	public static ExtCommand FindModelElementsWithDeprecatedTranslation => CommandManager.Get("CmdKeyFindModelElementsWithDeprecatedTranslation");

	/// <summary>
	/// Gets the command that Finds the next match of the previously executed search that was not visited yet.
	/// </summary>
	public static ExtCommand FindNext => CommandManager.Get("CmdKeyFindNext");

	/// <summary>
	/// Gets the command that starts the garbage collection of the SOLNONEX Innovator.
	/// </summary>
	public static ExtCommand GarbageCollection => CommandManager.Get("CmdKeyGarbageCollection");

	/// <summary>
	/// Registry lookup by "CmdKeyGenDocu".
	/// </summary>
	public static ExtCommand GenDocu => CommandManager.Get("CmdKeyGenDocu");

	/// <summary>
	/// Registry lookup by "CmdKeyGenDocuWW".
	/// </summary>
	public static ExtCommand GenDocuWW => CommandManager.Get("CmdKeyGenDocuWW");

	/// <summary>
	/// Registry lookup by "CmdKeyGenDocuXML".
	/// </summary>
	public static ExtCommand GenDocuXML => CommandManager.Get("CmdKeyGenDocuXML");

	/// <summary>
	/// Registry lookup by "CmdKeyGenDocuPV".
	/// </summary>
	public static ExtCommand GenDocuPV => CommandManager.Get("CmdKeyGenDocuPV");

	/// <summary>
	/// Registry lookup by "CmdKeyGenDocuAgain".
	/// </summary>
	public static ExtCommand GenDocuAgain => CommandManager.Get("CmdKeyGenDocuAgain");

	/// <summary>
	/// Gets the command that refreshes all panels.
	/// </summary>
	public static ExtCommand GlobalRefresh => CommandManager.Get("CmdKeyGlobalRefresh");

	/// <summary>
	/// Gets the command that opens the content of the current helpfile.
	/// </summary>
	public static ExtCommand Help => CommandManager.Get("CmdKeyHelp");

	/// <summary>
	/// Gets the command that hides the selected columns.
	/// </summary>
	public static ExtCommand HideSelectedColumns => CommandManager.Get("CmdKeyHideSelectedColumns");

	/// <summary>
	/// Gets the command that does not break lines at differently typesetted text values.
	/// </summary>
	public static ExtCommand Hyphenation => CommandManager.Get("CmdKeyHyphenation");

	/// <summary>
	/// Registry lookup by "CmdKeyImportFile".
	/// </summary>
	public static ExtCommand ImportFile => CommandManager.Get("CmdKeyImportFile");

	/// <summary>
	/// Gets the command that imports the selected template.
	/// </summary>
	public static ExtCommand ImportTemplate => CommandManager.Get("CmdKeyImportTemplate");

	/// <summary>
	/// Registry lookup by "CmdKeyInfo".
	/// </summary>
	public static ExtCommand Info => CommandManager.Get("CmdKeyInfo");

	/// <summary>
	/// Registry lookup by "CmdKeyJumpDefaultRef".
	/// </summary>
	public static ExtCommand JumpDefaultRef => CommandManager.Get("CmdKeyJumpDefaultRef");

	/// <summary>
	/// Gets the command that jumps to the diagram of the selected query object.
	/// </summary>
	public static ExtCommand JumpDiagram => CommandManager.Get("CmdKeyJumpDiagram");

	/// <summary>
	/// Registry lookup by "CmdKeyJumpModelTree".
	/// </summary>
	public static ExtCommand JumpModelTree => CommandManager.Get("CmdKeyJumpModelTree");

	/// <summary>
	/// Registry lookup by "CmdKeyJumpModelExplorer".
	/// </summary>
	public static ExtCommand JumpModelExplorer => CommandManager.Get("CmdKeyJumpModelExplorer");

	/// <summary>
	/// Gets the command that jump from Method-Element to the corresponding Complex-Element
	/// </summary>
	public static ExtCommand JumpOtherConnector => CommandManager.Get("CmdKeyJumpOtherConnector");

	/// <summary>
	/// Registry lookup by "CmdKeyJumpReferences".
	/// </summary>
	public static ExtCommand JumpReferences => CommandManager.Get("CmdKeyJumpReferences");

	/// <summary>
	/// Registry lookup by "CmdKeyJumpProcessHierarchy".
	/// </summary>
	public static ExtCommand JumpProcessHierarchy => CommandManager.Get("CmdKeyJumpProcessHierarchy");

	/// <summary>
	/// Gets the command that jumps to the table overview of selected object type.
	/// </summary>
	public static ExtCommand JumpTable => CommandManager.Get("CmdKeyJumpTable");

	/// <summary>
	/// Gets the command that jumps to the selected diagram in the model tree.
	/// </summary>
	public static ExtCommand JumpDiagramInDiagramTree => CommandManager.Get("CmdKeyJumpDiagramInDiagramTree");

	/// <summary>
	/// Registry lookup by "CmdKeyLock".
	/// </summary>
	public static ExtCommand Lock => CommandManager.Get("CmdKeyLock");

	/// <summary>
	/// Registry lookup by "CmdKeyLockRecursive".
	/// </summary>
	public static ExtCommand LockRecursive => CommandManager.Get("CmdKeyLockRecursive");

	/// <summary>
	/// Registry lookup by "CmdKeyLoginOtherModel".
	/// </summary>
	public static ExtCommand LoginOtherModel => CommandManager.Get("CmdKeyLoginOtherModel");

	/// <summary>
	/// Registry lookup by "CmdKeyLogout".
	/// </summary>
	public static ExtCommand Logout => CommandManager.Get("CmdKeyLogout");

	/// <summary>
	/// Registry lookup by "CmdKeyManageDisplayLanguage".
	/// </summary>
	public static ExtCommand ManageDisplayLanguage => CommandManager.Get("CmdKeyManageDisplayLanguage");

	/// <summary>
	/// Registry lookup by "CmdKeyMapCalcSource".
	/// </summary>
	public static ExtCommand MapCalcSource => CommandManager.Get("CmdKeyMapCalcSource");

	/// <summary>
	/// Registry lookup by "CmdKeyMapLoadPreset".
	/// </summary>
	public static ExtCommand MapLoadPreset => CommandManager.Get("CmdKeyMapLoadPreset");

	/// <summary>
	/// Registry lookup by "CmdKeyMapPreview".
	/// </summary>
	public static ExtCommand MapPreview => CommandManager.Get("CmdKeyMapPreview");

	/// <summary>
	/// Registry lookup by "CmdKeyMapShowAll".
	/// </summary>
	public static ExtCommand MapShowAll => CommandManager.Get("CmdKeyMapShowAll");

	/// <summary>
	/// Gets the command that sets up connections for shapes of similar classes that have not been connected yet.
	/// </summary>
	public static ExtCommand MapInterconnect => CommandManager.Get("CmdKeyMapInterconnect");

	/// <summary>
	/// Registry lookup by "CmdKeyMapConfiguration".
	/// </summary>
	public static ExtCommand MapConfiguration => CommandManager.Get("CmdKeyMapConfiguration");

	/// <summary>
	/// Gets the command that performs a mapping of the selected diagrams.
	/// </summary>
	public static ExtCommand MapUpdate => CommandManager.Get("CmdKeyMapUpdate");

	/// <summary>
	/// Gets the command that updates the selected element and its connected elements.
	/// </summary>
	public static ExtCommand MapUpdateChangedElements => CommandManager.Get("CmdKeyMapUpdateChangedElements");

	/// <summary>
	/// Gets the command that explodes the selected merged table for metamodel
	/// </summary>
	public static ExtCommand MergedTableSplit => CommandManager.Get("CmdKeyMergedTableSplit");

	/// <summary>
	/// Registry lookup by "CmdKeyMigrateUserSettings".
	/// </summary>
	public static ExtCommand MigrateUserSettings => CommandManager.Get("CmdKeyMigrateUserSettings");

	/// <summary>
	/// Registry lookup by "CmdKeyMiniSpec".
	/// </summary>
	public static ExtCommand MiniSpec => CommandManager.Get("CmdKeyMiniSpec");

	/// <summary>
	/// Gets the command that closes the currently opened model.
	/// </summary>
	public static ExtCommand ModelClose => CommandManager.Get("CmdKeyModelClose");

	/// <summary>
	/// Registry lookup by "CmdKeyModelCreateLocal".
	/// </summary>
	public static ExtCommand ModelCreateLocal => CommandManager.Get("CmdKeyModelCreateLocal");

	/// <summary>
	/// Gets the command that opens a file dialog defining the path and file name of the new model.
	/// </summary>
	public static ExtCommand ModelOpenLocal => CommandManager.Get("CmdKeyModelOpenLocal");

	/// <summary>
	/// Registry lookup by "CmdKeyModelSaveLocal".
	/// </summary>
	public static ExtCommand ModelSaveLocal => CommandManager.Get("CmdKeyModelSaveLocal");

	/// <summary>
	/// Gets the command that saves the current model with a different name.
	/// </summary>
	public static ExtCommand ModelSaveAsLocal => CommandManager.Get("CmdKeyModelSaveAsLocal");

	/// <summary>
	/// The key "CmdKeyModeEdit" has no "l"; it is a mode key.
	/// </summary>
	public static ExtCommand ModeEdit => CommandManager.Get("CmdKeyModeEdit");

	/// <summary>
	/// Registry lookup by "CmdKeyModelCreateInitialVersion".
	/// </summary>
	public static ExtCommand ModelCreateInitialVersion => CommandManager.Get("CmdKeyModelCreateInitialVersion");

	/// <summary>
	/// Registry lookup by "CmdKeyModeView".
	/// </summary>
	public static ExtCommand ModeView => CommandManager.Get("CmdKeyModeView");

	/// <summary>
	/// Gets the command that moves the selected ModelTree-node to another position in the ModelTree.
	/// </summary>
	public static ExtCommand Move => CommandManager.Get("CmdKeyMove");

	/// <summary>
	/// Registry lookup by "CmdKeyNew".
	/// </summary>
	public static ExtCommand New => CommandManager.Get("CmdKeyNew");

	/// <summary>
	/// Gets the command that creates a new dynamic diagram.
	/// </summary>
	public static ExtCommand NewDiagram => CommandManager.Get("CmdKeyNewDiagram");

	/// <summary>
	/// Gets the command that creates a new package element.
	/// </summary>
	public static ExtCommand NewPackage => CommandManager.Get("CmdKeyNewPackage");

	/// <summary>
	/// Registry lookup by "CmdKeyOpen".
	/// </summary>
	public static ExtCommand Open => CommandManager.Get("CmdKeyOpen");

	/// <summary>
	/// Gets the command that displays the change set with the given id.
	/// </summary>
	public static ExtCommand OpenChangeSetDetails => CommandManager.Get("CmdKeyOpenChangeSetDetails");

	/// <summary>
	/// Gets the command that displays the history of the selected diagram element.
	/// </summary>
	public static ExtCommand OpenChangeSetHistory => CommandManager.Get("CmdKeyOpenChangeSetHistory");

	/// <summary>
	/// Registry lookup by "CmdKeyOpenConfiguration".
	/// </summary>
	public static ExtCommand OpenConfiguration => CommandManager.Get("CmdKeyOpenConfiguration");

	/// <summary>
	/// Registry lookup by "CmdKeyOpenAdministration".
	/// </summary>
	public static ExtCommand OpenAdministration => CommandManager.Get("CmdKeyOpenAdministration");

	/// <summary>
	/// Registry lookup by "CmdKeyOpenReadOnly".
	/// </summary>
	public static ExtCommand OpenReadOnly => CommandManager.Get("CmdKeyOpenReadOnly");

	/// <summary>
	/// Gets the command that opens a tabular overview about the process structure instantiating the selected diagram.
	/// </summary>
	public static ExtCommand OpenProcessTable => CommandManager.Get("CmdKeyOpenProcessTable");

	/// <summary>
	/// Gets the command that configures the settings for model reader for some diagram types.
	/// </summary>
	public static ExtCommand OpenTestSettings => CommandManager.Get("CmdKeyOpenTestSettings");

	/// <summary>
	/// Registry lookup by "CmdKeyOptions".
	/// </summary>
	public static ExtCommand Options => CommandManager.Get("CmdKeyOptions");

	/// <summary>
	/// Registry lookup by "CmdKeyQuickCompare".
	/// </summary>
	public static ExtCommand QuickCompare => CommandManager.Get("CmdKeyQuickCompare");

	/// <summary>
	/// Registry lookup by "CmdKeyParenthesesRemove".
	/// </summary>
	public static ExtCommand ParenthesesRemove => CommandManager.Get("CmdKeyParenthesesRemove");

	/// <summary>
	/// Registry lookup by "CmdKeyParenthesesSet".
	/// </summary>
	public static ExtCommand ParenthesesSet => CommandManager.Get("CmdKeyParenthesesSet");

	/// <summary>
	/// Registry lookup by "CmdKeyPaste".
	/// </summary>
	public static ExtCommand Paste => CommandManager.Get("CmdKeyPaste");

	/// <summary>
	/// Gets the command that pastes only direct element referenced, but no preserve no indirect referenced elements.
	/// </summary>
	public static ExtCommand PasteSingle => CommandManager.Get("CmdKeyPasteSingle");

	/// <summary>
	/// Registry lookup by "CmdKeyPasteRef".
	/// </summary>
	public static ExtCommand PasteRef => CommandManager.Get("CmdKeyPasteRef");

	/// <summary>
	/// Registry lookup by "CmdKeyPropagateToERViews".
	/// </summary>
	public static ExtCommand PropagateToERViews => CommandManager.Get("CmdKeyPropagateToERViews");

	/// <summary>
	/// Registry lookup by "CmdKeyPropagateToDBViews".
	/// </summary>
	public static ExtCommand PropagateToDBViews => CommandManager.Get("CmdKeyPropagateToDBViews");

	/// <summary>
	/// Gets the command that reverses the last undo operation.
	/// </summary>
	public static ExtCommand Redo => CommandManager.Get("CmdKeyRedo");

	/// <summary>
	/// Gets the command that refactors the selected element into a new structure.
	/// </summary>
	public static ExtCommand RefactoringTransform => CommandManager.Get("CmdKeyRefactoringTransform");

	/// <summary>
	/// Registry lookup by "CmdKeyRefresh".
	/// </summary>
	public static ExtCommand Refresh => CommandManager.Get("CmdKeyRefresh");

	/// <summary>
	/// Gets the command that removes an element from a list property of its owner.
	/// </summary>
	public static ExtCommand RemoveFromList => CommandManager.Get("CmdKeyRemoveFromList");

	/// <summary>
	/// Gets the command that removes all elements that can be indirectly reached from the elements preserved to the last while visiting the supply chain.
	/// </summary>
	public static ExtCommand RemoveAdditionalConnectedElements => CommandManager.Get("CmdKeyRemoveAdditionalConnectedElements");

	/// <summary>
	/// Gets the command that deletes all result elements including the roots panel.
	/// </summary>
	public static ExtCommand RemoveAll => CommandManager.Get("CmdKeyRemoveAll");

	/// <summary>
	/// Gets the command that removes all original, initial elements of the supply chain analysis.
	/// </summary>
	public static ExtCommand RemoveInitialElements => CommandManager.Get("CmdKeyRemoveInitialElements");

	/// <summary>
	/// Registry lookup by "CmdKeyRename".
	/// </summary>
	public static ExtCommand Rename => CommandManager.Get("CmdKeyRename");

	/// <summary>
	/// Registry lookup by "CmdKeyRenameModel".
	/// </summary>
	public static ExtCommand RenameModel => CommandManager.Get("CmdKeyRenameModel");

	/// <summary>
	/// Gets the command that adds all successor content of an element in result region panel if the element type is of type resource.
	/// </summary>
	public static ExtCommand ResultRegionAddContent => CommandManager.Get("CmdKeyResultRegionAddContent");

	/// <summary>
	/// Gets the command that adds all successor content of an element in result region panel if the element type is of type resource recrusively.
	/// </summary>
	public static ExtCommand ResultRegionAddContentRecursively => CommandManager.Get("CmdKeyResultRegionAddContentRecursively");

	/// <summary>
	/// Gets the command that adds all selected elements in model tree to the result graph.
	/// </summary>
	public static ExtCommand ResultRegionAddSelection => CommandManager.Get("CmdKeyResultRegionAddSelection");

	/// <summary>
	/// Registry lookup by "CmdKeyResultRegionAddThis".
	/// </summary>
	public static ExtCommand ResultRegionAddThis => CommandManager.Get("CmdKeyResultRegionAddThis");

	/// <summary>
	/// Registry lookup by "CmdKeyResultRegionExportCSV".
	/// </summary>
	public static ExtCommand ResultRegionExportCSV => CommandManager.Get("CmdKeyResultRegionExportCSV");

	/// <summary>
	/// Registry lookup by "CmdKeyResultRegionCopyCSV".
	/// </summary>
	public static ExtCommand ResultRegionCopyCSV => CommandManager.Get("CmdKeyResultRegionCopyCSV");

	/// <summary>
	/// Registry lookup by "CmdKeyResultRegionAddContentOfThis".
	/// </summary>
	public static ExtCommand ResultRegionAddContentOfThis => CommandManager.Get("CmdKeyResultRegionAddContentOfThis");

	/// <summary>
	/// Registry lookup by "CmdKeySaveDocument".
	/// </summary>
	public static ExtCommand SaveDocument => CommandManager.Get("CmdKeySaveDocument");

	/// <summary>
	/// Gets the command that recursively selects all diagram elements located on the current canvas.
	/// </summary>
	public static ExtCommand SelectAll => CommandManager.Get("CmdKeySelectAll");

	/// <summary>
	/// Gets the command that recursively selects the content of the selected element.
	/// </summary>
	public static ExtCommand SelectComplete => CommandManager.Get("CmdKeySelectComplete");

	/// <summary>
	/// Registry lookup by "CmdKeySendAttachedRasterImages".
	/// </summary>
	public static ExtCommand SendAttachedRasterImages => CommandManager.Get("CmdKeySendAttachedRasterImages");

	/// <summary>
	/// Registry lookup by "CmdKeySendAttachedVectorImages".
	/// </summary>
	public static ExtCommand SendAttachedVectorImages => CommandManager.Get("CmdKeySendAttachedVectorImages");

	/// <summary>
	/// Registry lookup by "CmdKeySendAttachedVersionFile".
	/// </summary>
	public static ExtCommand SendAttachedVersionFile => CommandManager.Get("CmdKeySendAttachedVersionFile");

	/// <summary>
	/// Registry lookup by "CmdKeySetModelLanguage".
	/// </summary>
	public static ExtCommand SetModelLanguage => CommandManager.Get("CmdKeySetModelLanguage");

	/// <summary>
	/// Registry lookup by "CmdKeySetNotification".
	/// </summary>
	public static ExtCommand SetNotification => CommandManager.Get("CmdKeySetNotification");

	/// <summary>
	/// Registry lookup by "CmdKeyDeleteNotification".
	/// </summary>
	public static ExtCommand DeleteNotification => CommandManager.Get("CmdKeyDeleteNotification");

	/// <summary>
	/// Registry lookup by "CmdKeyNotificationConditions".
	/// </summary>
	public static ExtCommand NotificationConditions => CommandManager.Get("CmdKeyNotificationConditions");

	/// <summary>
	/// Registry lookup by "CmdKeySetToDefault".
	/// </summary>
	public static ExtCommand SetToDefault => CommandManager.Get("CmdKeySetToDefault");

	/// <summary>
	/// Registry lookup by "CmdKeyShowHiddenColumns".
	/// </summary>
	public static ExtCommand ShowHiddenColumns => CommandManager.Get("CmdKeyShowHiddenColumns");

	/// <summary>
	/// Registry lookup by "CmdKeyShowOnlyElementsWithRelation".
	/// </summary>
	public static ExtCommand ShowOnlyElementsWithRelation => CommandManager.Get("CmdKeyShowOnlyElementsWithRelation");

	/// <summary>
	/// Gets the command that Sorts all the contents of the selected node with a default algorithm.
	/// </summary>
	public static ExtCommand SortContents => CommandManager.Get("CmdKeySortContents");

	/// <summary>
	/// Gets the command that opens the content sorting dialog.
	/// </summary>
	public static ExtCommand SortContentDialog => CommandManager.Get("CmdKeySortContentDialog");

	/// <summary>
	/// Registry lookup by "CmdKeySortByName".
	/// </summary>
	public static ExtCommand SortByName => CommandManager.Get("CmdKeySortByName");

	/// <summary>
	/// Registry lookup by "CmdKeySortByType".
	/// </summary>
	public static ExtCommand SortByType => CommandManager.Get("CmdKeySortByType");

	/// <summary>
	/// Registry lookup by "CmdKeySortByCreDate".
	/// </summary>
	public static ExtCommand SortByCreDate => CommandManager.Get("CmdKeySortByCreDate");

	/// <summary>
	/// Registry lookup by "CmdKeySortByModDate".
	/// </summary>
	public static ExtCommand SortByModDate => CommandManager.Get("CmdKeySortByModDate");

	/// <summary>
	/// Registry lookup by "CmdKeySpecification".
	/// </summary>
	public static ExtCommand Specification => CommandManager.Get("CmdKeySpecification");

	/// <summary>
	/// Gets the command that opens Svg specific settings dialog.
	/// </summary>
	public static ExtCommand SvgGenerationSettings => CommandManager.Get("CmdKeySvgGenerationSettings");

	/// <summary>
	/// Registry lookup by "CmdKeySwitchRole".
	/// </summary>
	public static ExtCommand SwitchRole => CommandManager.Get("CmdKeySwitchRole");

	/// <summary>
	/// Registry lookup by "CmdKeyTranslationFileCreate".
	/// </summary>
	public static ExtCommand TranslationFileCreate => CommandManager.Get("CmdKeyTranslationFileCreate");

	/// <summary>
	/// Registry lookup by "CmdKeyTranslationFileImport".
	/// </summary>
	public static ExtCommand TranslationFileImport => CommandManager.Get("CmdKeyTranslationFileImport");

	/// <summary>
	/// Registry lookup by "CmdKeyUndo".
	/// </summary>
	public static ExtCommand Undo => CommandManager.Get("CmdKeyUndo");

	/// <summary>
	/// Registry lookup by "CmdKeyUnlock".
	/// </summary>
	public static ExtCommand Unlock => CommandManager.Get("CmdKeyUnlock");

	/// <summary>
	/// Registry lookup by "CmdKeyUnlockAll".
	/// </summary>
	public static ExtCommand UnlockAll => CommandManager.Get("CmdKeyUnlockAll");

	/// <summary>
	/// Registry lookup by "CmdKeyUnlockRecursive".
	/// </summary>
	public static ExtCommand UnlockRecursive => CommandManager.Get("CmdKeyUnlockRecursive");

	/// <summary>
	/// Registry lookup by "CmdKeyVerifyModel".
	/// </summary>
	public static ExtCommand VerifyModel => CommandManager.Get("CmdKeyVerifyModel");

	/// <summary>
	/// Registry lookup by "CmdKeyVerifyRuleSets".
	/// </summary>
	public static ExtCommand VerifyRuleSets => CommandManager.Get("CmdKeyVerifyRuleSets");

	/// <summary>
	/// Registry lookup by "CmdKeyViewChangeSets".
	/// </summary>
	public static ExtCommand ViewChangeSets => CommandManager.Get("CmdKeyViewChangeSets");

	/// <summary>
	/// Registry lookup by "CmdKeyWindowNextTabGroup".
	/// </summary>
	public static ExtCommand WindowNextTabGroup => CommandManager.Get("CmdKeyWindowNextTabGroup");

	/// <summary>
	/// Registry lookup by "CmdKeyWindowPreviousTabGroup".
	/// </summary>
	public static ExtCommand WindowPreviousTabGroup => CommandManager.Get("CmdKeyWindowPreviousTabGroup");

	/// <summary>
	/// Registry lookup by "CmdKeyWindowNewTabGroup".
	/// </summary>
	public static ExtCommand WindowNewTabGroup => CommandManager.Get("CmdKeyWindowNewTabGroup");

	/// <summary>
	/// Registry lookup by "CmdKeyWindowResetPositions".
	/// </summary>
	public static ExtCommand WindowResetPositions => CommandManager.Get("CmdKeyWindowResetPositions");

	/// <summary>
	/// Registry lookup by "CmdKeyShowDBConnectionManager".
	/// </summary>
	public static ExtCommand ShowDBConnectionManager => CommandManager.Get("CmdKeyShowDBConnectionManager");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigurationEnable".
	/// </summary>
	public static ExtCommand ConfigurationEnable => CommandManager.Get("CmdKeyConfigurationEnable");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigurationManageEnable".
	/// </summary>
	public static ExtCommand ConfigurationManageEnable => CommandManager.Get("CmdKeyConfigurationManageEnable");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigurationSaveEnable".
	/// </summary>
	public static ExtCommand ConfigurationSaveEnable => CommandManager.Get("CmdKeyConfigurationSaveEnable");

	/// <summary>
	/// Registry lookup by "CmdKeyConfigurationSaveAsEnable".
	/// </summary>
	public static ExtCommand ConfigurationSaveAsEnable => CommandManager.Get("CmdKeyConfigurationSaveAsEnable");

	/// <summary>
	/// Registry lookup by "CmdKeyUpdateProfiles".
	/// </summary>
	public static ExtCommand UpdateProfiles => CommandManager.Get("CmdKeyUpdateProfiles");

	/// <summary>
	/// Gets the command that opens the configuration of attribute migration parameters.
	/// </summary>
	public static ExtCommand ConfigureMigration => CommandManager.Get("CmdKeyConfigureMigration");

	/// <summary>
	/// Gets the command that opens a window for configurations to manage configuration predecessors.
	/// </summary>
	public static ExtCommand ManageConfigurationPredecessors => CommandManager.Get("CmdKeyManageConfigurationPredecessors");

	/// <summary>
	/// Registry lookup by "CmdKeyExportGraphicsFile".
	/// </summary>
	public static ExtCommand ExportGraphicsFile => CommandManager.Get("CmdKeyExportGraphicsFile");

	/// <summary>
	/// Gets the command that opens a dialog for exporting the diagram as a graphics file and opens the exported file in the focus app.
	/// </summary>
	public static ExtCommand ExportGraphicsFileFocus => CommandManager.Get("CmdKeyExportGraphicsFileFocus");

	/// <summary>
	/// Registry lookup by "CmdKeyExportToClipboard".
	/// </summary>
	public static ExtCommand ExportToClipboard => CommandManager.Get("CmdKeyExportToClipboard");

	/// <summary>
	/// Registry lookup by "CmdKeyExportToClipboardFocus".
	/// </summary>
	public static ExtCommand ExportToClipboardFocus => CommandManager.Get("CmdKeyExportToClipboardFocus");

	/// <summary>
	/// Registry lookup by "CmdKeyPrint".
	/// </summary>
	public static ExtCommand Print => CommandManager.Get("CmdKeyPrint");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPageLayout".
	/// </summary>
	public static ExtCommand PrintPageLayout => CommandManager.Get("CmdKeyPrintPageLayout");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPageOrientationLandscape".
	/// </summary>
	public static ExtCommand PrintPageOrientationLandscape => CommandManager.Get("CmdKeyPrintPageOrientationLandscape");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPageOrientationPortrait".
	/// </summary>
	public static ExtCommand PrintPageOrientationPortrait => CommandManager.Get("CmdKeyPrintPageOrientationPortrait");

	/// <summary>
	/// Gets the command that open print page size dialog.
	/// </summary>
	public static ExtCommand PrintSelectPageSize => CommandManager.Get("CmdKeyPrintSelectPageSize");

	/// <summary>
	/// The underscore in the property name carries into the key
	/// "CmdKeyPrintView_AddHorizontalPageBreak".
	/// </summary>
	public static ExtCommand PrintView_AddHorizontalPageBreak => CommandManager.Get("CmdKeyPrintView_AddHorizontalPageBreak");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintView_AddVerticalPageBreak".
	/// </summary>
	public static ExtCommand PrintView_AddVerticalPageBreak => CommandManager.Get("CmdKeyPrintView_AddVerticalPageBreak");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintView_RemoveAllPageBreaks".
	/// </summary>
	public static ExtCommand PrintView_RemoveAllPageBreaks => CommandManager.Get("CmdKeyPrintView_RemoveAllPageBreaks");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintView_RemovePageBreak".
	/// </summary>
	public static ExtCommand PrintView_RemovePageBreak => CommandManager.Get("CmdKeyPrintView_RemovePageBreak");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintView_Reset".
	/// </summary>
	public static ExtCommand PrintView_Reset => CommandManager.Get("CmdKeyPrintView_Reset");

	/// <summary>
	/// Registry lookup by "CmdKeyQuickPrint".
	/// </summary>
	public static ExtCommand QuickPrint => CommandManager.Get("CmdKeyQuickPrint");

	/// <summary>
	/// Registry lookup by "CmdKeyTogglePrintView".
	/// </summary>
	public static ExtCommand TogglePrintView => CommandManager.Get("CmdKeyTogglePrintView");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPreview_FitPage".
	/// </summary>
	public static ExtCommand PrintPreview_FitPage => CommandManager.Get("CmdKeyPrintPreview_FitPage");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPreview_SinglePageView".
	/// </summary>
	public static ExtCommand PrintPreview_SinglePageView => CommandManager.Get("CmdKeyPrintPreview_SinglePageView");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPreview_NextPage".
	/// </summary>
	public static ExtCommand PrintPreview_NextPage => CommandManager.Get("CmdKeyPrintPreview_NextPage");

	/// <summary>
	/// Registry lookup by "CmdKeyPrintPreview_PreviousPage".
	/// </summary>
	public static ExtCommand PrintPreview_PreviousPage => CommandManager.Get("CmdKeyPrintPreview_PreviousPage");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpAddRow".
	/// </summary>
	public static ExtCommand BoxExpAddRow => CommandManager.Get("CmdKeyBoxExpAddRow");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpJumpNextPage".
	/// </summary>
	public static ExtCommand BoxExpJumpNextPage => CommandManager.Get("CmdKeyBoxExpJumpNextPage");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpJumpPrevPage".
	/// </summary>
	public static ExtCommand BoxExpJumpPrevPage => CommandManager.Get("CmdKeyBoxExpJumpPrevPage");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateLiteralExpression".
	/// </summary>
	public static ExtCommand BoxExpCreateLiteralExpression => CommandManager.Get("CmdKeyBoxExpCreateLiteralExpression");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateContext".
	/// </summary>
	public static ExtCommand BoxExpCreateContext => CommandManager.Get("CmdKeyBoxExpCreateContext");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateContextVariable".
	/// </summary>
	public static ExtCommand BoxExpCreateContextVariable => CommandManager.Get("CmdKeyBoxExpCreateContextVariable");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateContextResult".
	/// </summary>
	public static ExtCommand BoxExpCreateContextResult => CommandManager.Get("CmdKeyBoxExpCreateContextResult");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateConditional".
	/// </summary>
	public static ExtCommand BoxExpCreateConditional => CommandManager.Get("CmdKeyBoxExpCreateConditional");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateIterationEvery".
	/// </summary>
	public static ExtCommand BoxExpCreateIterationEvery => CommandManager.Get("CmdKeyBoxExpCreateIterationEvery");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateIterationFor".
	/// </summary>
	public static ExtCommand BoxExpCreateIterationFor => CommandManager.Get("CmdKeyBoxExpCreateIterationFor");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateIterationSome".
	/// </summary>
	public static ExtCommand BoxExpCreateIterationSome => CommandManager.Get("CmdKeyBoxExpCreateIterationSome");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateFilter".
	/// </summary>
	public static ExtCommand BoxExpCreateFilter => CommandManager.Get("CmdKeyBoxExpCreateFilter");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateInvocation".
	/// </summary>
	public static ExtCommand BoxExpCreateInvocation => CommandManager.Get("CmdKeyBoxExpCreateInvocation");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateInvocationParameter".
	/// </summary>
	public static ExtCommand BoxExpCreateInvocationParameter => CommandManager.Get("CmdKeyBoxExpCreateInvocationParameter");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateFeelFunctionDefinition".
	/// </summary>
	public static ExtCommand BoxExpCreateFeelFunctionDefinition => CommandManager.Get("CmdKeyBoxExpCreateFeelFunctionDefinition");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateJavaFunctionDefinition".
	/// </summary>
	public static ExtCommand BoxExpCreateJavaFunctionDefinition => CommandManager.Get("CmdKeyBoxExpCreateJavaFunctionDefinition");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreatePmmlFunctionDefinition".
	/// </summary>
	public static ExtCommand BoxExpCreatePmmlFunctionDefinition => CommandManager.Get("CmdKeyBoxExpCreatePmmlFunctionDefinition");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateList".
	/// </summary>
	public static ExtCommand BoxExpCreateList => CommandManager.Get("CmdKeyBoxExpCreateList");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateListEntry".
	/// </summary>
	public static ExtCommand BoxExpCreateListEntry => CommandManager.Get("CmdKeyBoxExpCreateListEntry");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateRelation".
	/// </summary>
	public static ExtCommand BoxExpCreateRelation => CommandManager.Get("CmdKeyBoxExpCreateRelation");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateRelationRow".
	/// </summary>
	public static ExtCommand BoxExpCreateRelationRow => CommandManager.Get("CmdKeyBoxExpCreateRelationRow");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateRelationColumn".
	/// </summary>
	public static ExtCommand BoxExpCreateRelationColumn => CommandManager.Get("CmdKeyBoxExpCreateRelationColumn");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpCreateDecisionTable".
	/// </summary>
	public static ExtCommand BoxExpCreateDecisionTable => CommandManager.Get("CmdKeyBoxExpCreateDecisionTable");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmNewInput".
	/// </summary>
	public static ExtCommand DtBkmNewInput => CommandManager.Get("CmdKeyDtBkmNewInput");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmNewOutput".
	/// </summary>
	public static ExtCommand DtBkmNewOutput => CommandManager.Get("CmdKeyDtBkmNewOutput");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmNewAnnotation".
	/// </summary>
	public static ExtCommand DtBkmNewAnnotation => CommandManager.Get("CmdKeyDtBkmNewAnnotation");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmNewRule".
	/// </summary>
	public static ExtCommand DtBkmNewRule => CommandManager.Get("CmdKeyDtBkmNewRule");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmDuplicateRule".
	/// </summary>
	public static ExtCommand DtBkmDuplicateRule => CommandManager.Get("CmdKeyDtBkmDuplicateRule");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpFillEmptyCells".
	/// </summary>
	public static ExtCommand BoxExpFillEmptyCells => CommandManager.Get("CmdKeyBoxExpFillEmptyCells");

	/// <summary>
	/// Gets the command that opens dialog to move rules up or down.
	/// </summary>
	public static ExtCommand BoxExpMoveRule => CommandManager.Get("CmdKeyBoxExpMoveRule");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpEdit".
	/// </summary>
	public static ExtCommand BoxExpEdit => CommandManager.Get("CmdKeyBoxExpEdit");

	/// <summary>
	/// Registry lookup by "CmdKeyBoxExpSetType".
	/// </summary>
	public static ExtCommand BoxExpSetType => CommandManager.Get("CmdKeyBoxExpSetType");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmDeleteRule".
	/// </summary>
	public static ExtCommand DtBkmDeleteRule => CommandManager.Get("CmdKeyDtBkmDeleteRule");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmDeleteColumn".
	/// </summary>
	public static ExtCommand DtBkmDeleteColumn => CommandManager.Get("CmdKeyDtBkmDeleteColumn");

	/// <summary>
	/// Registry lookup by "CmdKeyDtBkmRenameColumn".
	/// </summary>
	public static ExtCommand DtBkmRenameColumn => CommandManager.Get("CmdKeyDtBkmRenameColumn");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridNewSibling".
	/// </summary>
	public static ExtCommand ReqGridNewSibling => CommandManager.Get("CmdKeyReqGridNewSibling");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridNewChild".
	/// </summary>
	public static ExtCommand ReqGridNewChild => CommandManager.Get("CmdKeyReqGridNewChild");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridApplyPerspective".
	/// </summary>
	public static ExtCommand ReqGridApplyPerspective => CommandManager.Get("CmdKeyReqGridApplyPerspective");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridOpenPerspective".
	/// </summary>
	public static ExtCommand ReqGridOpenPerspective => CommandManager.Get("CmdKeyReqGridOpenPerspective");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridOpenPerspectiveFromData".
	/// </summary>
	public static ExtCommand ReqGridOpenPerspectiveFromData => CommandManager.Get("CmdKeyReqGridOpenPerspectiveFromData");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridSetPerspectiveData".
	/// </summary>
	public static ExtCommand ReqGridSetPerspectiveData => CommandManager.Get("CmdKeyReqGridSetPerspectiveData");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridManageTableViews".
	/// </summary>
	public static ExtCommand ReqGridManageTableViews => CommandManager.Get("CmdKeyReqGridManageTableViews");

	/// <summary>
	/// Registry lookup by "CmdKeyReqGridSetPerspectiveDataAs".
	/// </summary>
	public static ExtCommand ReqGridSetPerspectiveDataAs => CommandManager.Get("CmdKeyReqGridSetPerspectiveDataAs");

	/// <summary>
	/// Registry lookup by "CmdKeyPrcTblAdoptAsStandard".
	/// </summary>
	public static ExtCommand PrcTblAdoptAsStandard => CommandManager.Get("CmdKeyPrcTblAdoptAsStandard");

	/// <summary>
	/// Registry lookup by "CmdKeyPrcTblRestoreStandard".
	/// </summary>
	public static ExtCommand PrcTblRestoreStandard => CommandManager.Get("CmdKeyPrcTblRestoreStandard");

	/// <summary>
	/// Registry lookup by "CmdKeyPrcTblFilterContent".
	/// </summary>
	public static ExtCommand PrcTblFilterContent => CommandManager.Get("CmdKeyPrcTblFilterContent");

	/// <summary>
	/// Registry lookup by "CmdKeyPropTblAdjust".
	/// </summary>
	public static ExtCommand PropTblAdjust => CommandManager.Get("CmdKeyPropTblAdjust");

	/// <summary>
	/// Gets the command that toggles the active status of the content mode of the changeset table.
	/// </summary>
	public static ExtCommand CSTblToggleContent => CommandManager.Get("CmdKeyCSTblToggleContent");

	/// <summary>
	/// Gets the command that toggles the active status of the recursive mode of the changeset table.
	/// </summary>
	public static ExtCommand CSTblToggleRecursive => CommandManager.Get("CmdKeyCSTblToggleRecursive");

	/// <summary>
	/// Registry lookup by "CmdKeyCSTblApply".
	/// </summary>
	public static ExtCommand CSTblApply => CommandManager.Get("CmdKeyCSTblApply");

	/// <summary>
	/// Registry lookup by "CmdKeyCSTblCancel".
	/// </summary>
	public static ExtCommand CSTblCancel => CommandManager.Get("CmdKeyCSTblCancel");

	/// <summary>
	/// Gets the command that exports the table to a spreadsheet.
	/// </summary>
	public static ExtCommand ExcelExportWYSIWYG => CommandManager.Get("CmdKeyExcelExportWYSIWYG");

	/// <summary>
	/// Registry lookup by "CmdKeyTblFindInTable".
	/// </summary>
	public static ExtCommand TblFindInTable => CommandManager.Get("CmdKeyTblFindInTable");

	/// <summary>
	/// Gets the command that hides selected columns.
	/// </summary>
	public static ExtCommand TblHideColumns => CommandManager.Get("CmdKeyTblHideColumns");

	/// <summary>
	/// Registry lookup by "CmdKeyTblResetColumnOrder".
	/// </summary>
	public static ExtCommand TblResetColumnOrder => CommandManager.Get("CmdKeyTblResetColumnOrder");

	/// <summary>
	/// First editor lookup; every Edit... key is "CmdKey" plus the property name.
	/// </summary>
	public static ExtCommand EditAlignLeft => CommandManager.Get("CmdKeyEditAlignLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyEditAlignCenter".
	/// </summary>
	public static ExtCommand EditAlignCenter => CommandManager.Get("CmdKeyEditAlignCenter");

	/// <summary>
	/// Registry lookup by "CmdKeyEditAlignJustify".
	/// </summary>
	public static ExtCommand EditAlignJustify => CommandManager.Get("CmdKeyEditAlignJustify");

	/// <summary>
	/// Registry lookup by "CmdKeyEditAlignRight".
	/// </summary>
	public static ExtCommand EditAlignRight => CommandManager.Get("CmdKeyEditAlignRight");

	/// <summary>
	/// Registry lookup by "CmdKeyEditApplyDefFont".
	/// </summary>
	public static ExtCommand EditApplyDefFont => CommandManager.Get("CmdKeyEditApplyDefFont");

	/// <summary>
	/// Registry lookup by "CmdKeyEditApplyDefFontFamily".
	/// </summary>
	public static ExtCommand EditApplyDefFontFamily => CommandManager.Get("CmdKeyEditApplyDefFontFamily");

	/// <summary>
	/// Registry lookup by "CmdKeyEditApplyDefFontSize".
	/// </summary>
	public static ExtCommand EditApplyDefFontSize => CommandManager.Get("CmdKeyEditApplyDefFontSize");

	/// <summary>
	/// Registry lookup by "CmdKeyEditApplyDefFontFamilyAndSize".
	/// </summary>
	public static ExtCommand EditApplyDefFontFamilyAndSize => CommandManager.Get("CmdKeyEditApplyDefFontFamilyAndSize");

	/// <summary>
	/// Registry lookup by "CmdKeyEditBold".
	/// </summary>
	public static ExtCommand EditBold => CommandManager.Get("CmdKeyEditBold");

	/// <summary>
	/// Gets the command that toggles a numbered or bulleted list.
	/// </summary>
	public static ExtCommand EditBullets => CommandManager.Get("CmdKeyEditBullets");

	/// <summary>
	/// Registry lookup by "CmdKeyEditClearFormatting".
	/// </summary>
	public static ExtCommand EditClearFormatting => CommandManager.Get("CmdKeyEditClearFormatting");

	/// <summary>
	/// Registry lookup by "CmdKeyEditDecreaseIndent".
	/// </summary>
	public static ExtCommand EditDecreaseIndent => CommandManager.Get("CmdKeyEditDecreaseIndent");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFindPattern".
	/// </summary>
	public static ExtCommand EditFindPattern => CommandManager.Get("CmdKeyEditFindPattern");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFindMatchCase".
	/// </summary>
	public static ExtCommand EditFindMatchCase => CommandManager.Get("CmdKeyEditFindMatchCase");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFindWholeWord".
	/// </summary>
	public static ExtCommand EditFindWholeWord => CommandManager.Get("CmdKeyEditFindWholeWord");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFindNext".
	/// </summary>
	public static ExtCommand EditFindNext => CommandManager.Get("CmdKeyEditFindNext");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFindPrev".
	/// </summary>
	public static ExtCommand EditFindPrev => CommandManager.Get("CmdKeyEditFindPrev");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFontColor".
	/// </summary>
	public static ExtCommand EditFontColor => CommandManager.Get("CmdKeyEditFontColor");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFontFamily".
	/// </summary>
	public static ExtCommand EditFontFamily => CommandManager.Get("CmdKeyEditFontFamily");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFontSize".
	/// </summary>
	public static ExtCommand EditFontSize => CommandManager.Get("CmdKeyEditFontSize");

	/// <summary>
	/// Registry lookup by "CmdKeyEditFormatPainter".
	/// </summary>
	public static ExtCommand EditFormatPainter => CommandManager.Get("CmdKeyEditFormatPainter");

	/// <summary>
	/// Registry lookup by "CmdKeyEditGrowFont".
	/// </summary>
	public static ExtCommand EditGrowFont => CommandManager.Get("CmdKeyEditGrowFont");

	/// <summary>
	/// Registry lookup by "CmdKeyEditHyperlink".
	/// </summary>
	public static ExtCommand EditHyperlink => CommandManager.Get("CmdKeyEditHyperlink");

	/// <summary>
	/// Registry lookup by "CmdKeyEditIncreaseIndent".
	/// </summary>
	public static ExtCommand EditIncreaseIndent => CommandManager.Get("CmdKeyEditIncreaseIndent");

	/// <summary>
	/// Registry lookup by "CmdKeyEditItalic".
	/// </summary>
	public static ExtCommand EditItalic => CommandManager.Get("CmdKeyEditItalic");

	/// <summary>
	/// Registry lookup by "CmdKeyEditModifyImage".
	/// </summary>
	public static ExtCommand EditModifyImage => CommandManager.Get("CmdKeyEditModifyImage");

	/// <summary>
	/// Registry lookup by "CmdKeyEditNumbering".
	/// </summary>
	public static ExtCommand EditNumbering => CommandManager.Get("CmdKeyEditNumbering");

	/// <summary>
	/// Registry lookup by "CmdKeyEditPastePlain".
	/// </summary>
	public static ExtCommand EditPastePlain => CommandManager.Get("CmdKeyEditPastePlain");

	/// <summary>
	/// Registry lookup by "CmdKeyEditRemoveHyperlink".
	/// </summary>
	public static ExtCommand EditRemoveHyperlink => CommandManager.Get("CmdKeyEditRemoveHyperlink");

	/// <summary>
	/// Registry lookup by "CmdKeyEditReplaceText".
	/// </summary>
	public static ExtCommand EditReplaceText => CommandManager.Get("CmdKeyEditReplaceText");

	/// <summary>
	/// Registry lookup by "CmdKeyEditReplace".
	/// </summary>
	public static ExtCommand EditReplace => CommandManager.Get("CmdKeyEditReplace");

	/// <summary>
	/// Gets the command that replaces all matches of the previously stated search query by the given replace pattern.
	/// </summary>
	public static ExtCommand EditReplaceAll => CommandManager.Get("CmdKeyEditReplaceAll");

	/// <summary>
	/// Registry lookup by "CmdKeyEditSetToDefault".
	/// </summary>
	public static ExtCommand EditSetToDefault => CommandManager.Get("CmdKeyEditSetToDefault");

	/// <summary>
	/// Registry lookup by "CmdKeyEditShrinkFont".
	/// </summary>
	public static ExtCommand EditShrinkFont => CommandManager.Get("CmdKeyEditShrinkFont");

	/// <summary>
	/// Registry lookup by "CmdKeyEditSpellCheck".
	/// </summary>
	public static ExtCommand EditSpellCheck => CommandManager.Get("CmdKeyEditSpellCheck");

	/// <summary>
	/// Registry lookup by "CmdKeyEditStrikethrough".
	/// </summary>
	public static ExtCommand EditStrikethrough => CommandManager.Get("CmdKeyEditStrikethrough");

	/// <summary>
	/// Registry lookup by "CmdKeyEditSubscript".
	/// </summary>
	public static ExtCommand EditSubscript => CommandManager.Get("CmdKeyEditSubscript");

	/// <summary>
	/// Registry lookup by "CmdKeyEditSuperscript".
	/// </summary>
	public static ExtCommand EditSuperscript => CommandManager.Get("CmdKeyEditSuperscript");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableNew".
	/// </summary>
	public static ExtCommand EditTableNew => CommandManager.Get("CmdKeyEditTableNew");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableDeleteRow".
	/// </summary>
	public static ExtCommand EditTableDeleteRow => CommandManager.Get("CmdKeyEditTableDeleteRow");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableDeleteColumn".
	/// </summary>
	public static ExtCommand EditTableDeleteColumn => CommandManager.Get("CmdKeyEditTableDeleteColumn");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableInsertRowAbove".
	/// </summary>
	public static ExtCommand EditTableInsertRowAbove => CommandManager.Get("CmdKeyEditTableInsertRowAbove");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableInsertRowBelow".
	/// </summary>
	public static ExtCommand EditTableInsertRowBelow => CommandManager.Get("CmdKeyEditTableInsertRowBelow");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableInsertColumnLeft".
	/// </summary>
	public static ExtCommand EditTableInsertColumnLeft => CommandManager.Get("CmdKeyEditTableInsertColumnLeft");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableInsertColumnRight".
	/// </summary>
	public static ExtCommand EditTableInsertColumnRight => CommandManager.Get("CmdKeyEditTableInsertColumnRight");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableProperties".
	/// </summary>
	public static ExtCommand EditTableProperties => CommandManager.Get("CmdKeyEditTableProperties");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTableShowHeader".
	/// </summary>
	public static ExtCommand EditTableShowHeader => CommandManager.Get("CmdKeyEditTableShowHeader");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTextHighlightColor".
	/// </summary>
	public static ExtCommand EditTextHighlightColor => CommandManager.Get("CmdKeyEditTextHighlightColor");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTextResetHighlightColor".
	/// </summary>
	public static ExtCommand EditTextResetHighlightColor => CommandManager.Get("CmdKeyEditTextResetHighlightColor");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTextSetDefaultFontColor".
	/// </summary>
	public static ExtCommand EditTextSetDefaultFontColor => CommandManager.Get("CmdKeyEditTextSetDefaultFontColor");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTextSetDefaultHighlightColor".
	/// </summary>
	public static ExtCommand EditTextSetDefaultHighlightColor => CommandManager.Get("CmdKeyEditTextSetDefaultHighlightColor");

	/// <summary>
	/// Registry lookup by "CmdKeyEditToggleDisplay".
	/// </summary>
	public static ExtCommand EditToggleDisplay => CommandManager.Get("CmdKeyEditToggleDisplay");

	/// <summary>
	/// Registry lookup by "CmdKeyEditTranslate".
	/// </summary>
	public static ExtCommand EditTranslate => CommandManager.Get("CmdKeyEditTranslate");

	/// <summary>
	/// Registry lookup by "CmdKeyEditUnderline".
	/// </summary>
	public static ExtCommand EditUnderline => CommandManager.Get("CmdKeyEditUnderline");

	/// <summary>
	/// Gets the command that switches to model tree view.
	/// </summary>
	public static ExtCommand ActivateModelTree => CommandManager.Get("CmdKeyActivateModelTree");

	/// <summary>
	/// Gets the command that switches to model structure view.
	/// </summary>
	public static ExtCommand ActivateModelStructure => CommandManager.Get("CmdKeyActivateModelStructure");

	/// <summary>
	/// Gets the command that activates the bookmark window.
	/// </summary>
	public static ExtCommand ActivateBookmarks => CommandManager.Get("CmdKeyActivateBookmarks");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateResultRegion".
	/// </summary>
	public static ExtCommand ActivateResultRegion => CommandManager.Get("CmdKeyActivateResultRegion");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateProperties".
	/// </summary>
	public static ExtCommand ActivateProperties => CommandManager.Get("CmdKeyActivateProperties");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateAttachmentPreview".
	/// </summary>
	public static ExtCommand ActivateAttachmentPreview => CommandManager.Get("CmdKeyActivateAttachmentPreview");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateSpecViewer".
	/// </summary>
	public static ExtCommand ActivateSpecViewer => CommandManager.Get("CmdKeyActivateSpecViewer");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateDeletedElements".
	/// </summary>
	public static ExtCommand ActivateDeletedElements => CommandManager.Get("CmdKeyActivateDeletedElements");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateDetails".
	/// </summary>
	public static ExtCommand ActivateDetails => CommandManager.Get("CmdKeyActivateDetails");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateDiagramOverview".
	/// </summary>
	public static ExtCommand ActivateDiagramOverview => CommandManager.Get("CmdKeyActivateDiagramOverview");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateStartPage".
	/// </summary>
	public static ExtCommand ActivateStartPage => CommandManager.Get("CmdKeyActivateStartPage");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateFirstSteps".
	/// </summary>
	public static ExtCommand ActivateFirstSteps => CommandManager.Get("CmdKeyActivateFirstSteps");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateInfo".
	/// </summary>
	public static ExtCommand ActivateInfo => CommandManager.Get("CmdKeyActivateInfo");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateVerifyToolWindow".
	/// </summary>
	public static ExtCommand ActivateVerifyToolWindow => CommandManager.Get("CmdKeyActivateVerifyToolWindow");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateDBImport".
	/// </summary>
	public static ExtCommand ActivateDBImport => CommandManager.Get("CmdKeyActivateDBImport");

	/// <summary>
	/// Registry lookup by "CmdKeyActivateDependency".
	/// </summary>
	public static ExtCommand ActivateDependency => CommandManager.Get("CmdKeyActivateDependency");

	/// <summary>
	/// Gets the command that activates TranslationToolWindow
	/// </summary>
	public static ExtCommand ActivateTranslationToolWindow => CommandManager.Get("CmdKeyActivateTranslationToolWindow");

	/// <summary>
	/// Gets the command that adds an entry to the layout history.
	/// </summary>
	public static ExtCommand AddLayout => CommandManager.Get("CmdKeyAddLayout");

	/// <summary>
	/// Gets the command that activates the verification window.
	/// </summary>
	public static ExtCommand CallVerifyWindow => CommandManager.Get("CmdKeyCallVerifyWindow");

	/// <summary>
	/// Registry lookup by "CmdKeyDeleteLayout".
	/// </summary>
	public static ExtCommand DeleteLayout => CommandManager.Get("CmdKeyDeleteLayout");

	/// <summary>
	/// Registry lookup by "CmdKeySetColorLabel".
	/// </summary>
	public static ExtCommand SetColorLabel => CommandManager.Get("CmdKeySetColorLabel");

	/// <summary>
	/// Registry lookup by "CmdKeySetInitialLayout".
	/// </summary>
	public static ExtCommand SetInitialLayout => CommandManager.Get("CmdKeySetInitialLayout");

	/// <summary>
	/// Registry lookup by "CmdKeySetLayout".
	/// </summary>
	public static ExtCommand SetLayout => CommandManager.Get("CmdKeySetLayout");

	/// <summary>
	/// Registry lookup by "CmdKeySetToCurrentLayout".
	/// </summary>
	public static ExtCommand SetToCurrentLayout => CommandManager.Get("CmdKeySetToCurrentLayout");

	/// <summary>
	/// Registry lookup by "CmdKeyToggleFullScreenMode".
	/// </summary>
	public static ExtCommand ToggleFullScreenMode => CommandManager.Get("CmdKeyToggleFullScreenMode");

	/// <summary>
	/// Registry lookup by "CmdKeyToggleDiaContent".
	/// </summary>
	public static ExtCommand ToggleDiaContent => CommandManager.Get("CmdKeyToggleDiaContent");

	/// <summary>
	/// Registry lookup by "CmdKeyToggleModelElementList".
	/// </summary>
	public static ExtCommand ToggleModelElementList => CommandManager.Get("CmdKeyToggleModelElementList");

	/// <summary>
	/// Registry lookup by "CmdKeyViewLabelColor".
	/// </summary>
	public static ExtCommand ViewLabelColor => CommandManager.Get("CmdKeyViewLabelColor");

	/// <summary>
	/// Registry lookup by "CmdKeyViewStereoColor".
	/// </summary>
	public static ExtCommand ViewStereoColor => CommandManager.Get("CmdKeyViewStereoColor");

	/// <summary>
	/// Registry lookup by "CmdKeyViewUserColor".
	/// </summary>
	public static ExtCommand ViewUserColor => CommandManager.Get("CmdKeyViewUserColor");

	/// <summary>
	/// Registry lookup by "CmdKeyDepTWJumpToDependency".
	/// </summary>
	public static ExtCommand DepTWJumpToDependency => CommandManager.Get("CmdKeyDepTWJumpToDependency");

	/// <summary>
	/// Registry lookup by "CmdKeyDepTWJumpToRelatedElement".
	/// </summary>
	public static ExtCommand DepTWJumpToRelatedElement => CommandManager.Get("CmdKeyDepTWJumpToRelatedElement");

	/// <summary>
	/// Registry lookup by "CmdKeyDepTWAddDependencyToResult".
	/// </summary>
	public static ExtCommand DepTWAddDependencyToResult => CommandManager.Get("CmdKeyDepTWAddDependencyToResult");

	/// <summary>
	/// Registry lookup by "CmdKeyDepTWAddRelatedElementToResult".
	/// </summary>
	public static ExtCommand DepTWAddRelatedElementToResult => CommandManager.Get("CmdKeyDepTWAddRelatedElementToResult");

	/// <summary>
	/// Last lookup; like every other, its key is "CmdKey" followed by the matching identifier, here
	/// ToggleNotificationId.
	/// </summary>
	public static ExtCommand ToggleNotification => CommandManager.Get("CmdKeyToggleNotification");

	# endregion commands
}
