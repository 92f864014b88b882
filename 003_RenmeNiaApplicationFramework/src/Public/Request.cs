using System.CodeDom.Compiler;
using System.Diagnostics;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Component.Requests;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.Util;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
  /// <summary>
  /// This base class for requests defines the according properties.
  /// </summary>
  public class Request
  {
    private RequestType _Type;
    private string _Error;
    private bool _IsHandled;

    /// <summary>
    /// <para>Type of request.</para>
    /// </summary>
    public virtual RequestType Type
    {
      get {return _Type;}
    }

    /// <summary>
    /// <para>Error text which is set by request handlers.</para>
    /// </summary>
    public virtual string Error
    {
      get {return _Error;}
      set {_Error = value;}
    }

    /// <summary>
    /// <para>Is <b>true</b>, if the request is handled.</para>
    /// </summary>
    public virtual bool IsHandled
    {
      get {return _IsHandled;}
      set {_IsHandled = value;}
    }

    /// <summary>
    /// <para>Sends a request for opening the specified diagrams.</para>
    /// </summary>
    /// <param name="diagrams"><para>Set of diagrams to open.</para></param>
    /// <param name="lockFlag"><para>If set to <b>true</b> the documents will be locked.</para></param>
    /// <remarks><para>If the specified diagrams are already opened, the according windows will be activated.</para></remarks>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendOpenDocumentsRequest(ElementSet diagrams, bool lockFlag)
    {
        sSendOpenDocumentsRequest(diagrams, lockFlag);
    }

    /// <summary>
    /// <para>Sends a request for opening the specified diagram.</para>
    /// </summary>
    /// <param name="diagram"><para>The diagram to open.</para></param>
    /// <param name="selectedElements"><para>Elements to select after opening the diagram.</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendOpenDocumentRequest(RenmeNia.API.icw2elem.ELElement diagram, ElementSet selectedElements, bool lockFlag, MMMenuItem verifyItem)
    {
        sSendOpenDocumentRequest(diagram, selectedElements, lockFlag, verifyItem);
    }

    /// <summary>
    /// <para>Sends a request for opening the specified diagram.</para>
    /// </summary>
    /// <param name="diagram"><para>The diagram to open.</para></param>
    /// <param name="selectedElements"><para>Elements to select after opening the diagram.</para></param>
    /// <param name="lockFlag"><para>If set to <b>true</b> the document will be locked.</para></param>
    /// <param name="verifyItem"><para>Menu item that has been used to initiate opening.</para></param>
    /// <param name="userData"><para>Optional user data to be passed to the according workarea.</para></param>
    /// <remarks><para>If the specified diagram is already opened, the according window will be activated.</para></remarks>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendOpenDocumentRequest(ELElement diagram, ElementSet selectedElements, bool lockFlag, MMMenuItem verifyItem, object userData)
    {
        sSendOpenDocumentRequest(diagram, selectedElements, lockFlag, verifyItem, userData);
    }

    /// <summary>
    /// <para>Sends a request for showing information about the specified elements.</para>
    /// </summary>
    /// <param name="elements"><para>The elements to get information from.</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendShowElementInfosRequest(ElementSet elements)
    {
        sSendShowElementInfosRequest(elements);
    }

    /// <summary>
    /// <para>Sends a request for showing an item information in a text content.</para>
    /// </summary>
    /// <param name="caption"><para>The caption of the window.</para></param>
    /// <param name="text"><para>The text to show.</para></param>
    /// <param name="append"><para>Flag.</para></param>
    /// <param name="bringToFront"><para>Flag.</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendShowTextInfoRequest(string caption, string text, bool append, bool bringToFront)
    {
        sSendShowTextInfoRequest(caption, text, append, bringToFront);
    }

    /// <summary>
    /// <para>Sends a request for showing an item information in a table content.</para>
    /// </summary>
    /// <param name="columns"><para>The columns of the table</para></param>
    /// <param name="rows"><para>The rows of the table</para></param>
    /// <param name="caption"><para>The caption of the window</para></param>
    /// <param name="append"><para>Flag</para></param>
    /// <param name="bringToFront"><para>Flag</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendShowTableInfoRequest(System.Collections.Generic.List<string> columns, System.Collections.Generic.List<object> rows, string caption, bool append, bool bringToFront)
    {
        sSendShowTableInfoRequest(columns, rows, caption, append, bringToFront);
    }

    /// <summary>
    /// <para>Sends a request for showing an item information in a matrix content.</para>
    /// </summary>
    /// <param name="columns"><para>The columns of the table</para></param>
    /// <param name="headercols"><para>The headers of the columns of the table</para></param>
    /// <param name="rows"><para>The rows of the table</para></param>
    /// <param name="caption"><para>The caption of the window</para></param>
    /// <param name="append"><para>Flag</para></param>
    /// <param name="bringToFront"><para>Flag</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendShowTableInfoRequest(System.Collections.Generic.List<string> columns, System.Collections.Generic.List<string> headercols, System.Collections.Generic.List<object> rows, string caption, bool append, bool bringToFront)
    {
        sSendShowTableInfoRequest(columns, headercols, rows, caption, append, bringToFront);
    }


    /// <summary>
    /// <para>Sends a request for handling component defined data.</para>
    /// </summary>
    /// <param name="data"><para>The data to specify a component request.</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendComponentDefinedRequest(object data)
    {
        sSendComponentDefinedRequest(data);
    }

    /// <summary>
    /// <para>Sends a request for previewing.</para>
    /// </summary>
    /// <param name="docParts"><para>The document parts to preview.</para></param>
    /// <param name="name"><para>Name of workarea to open</para></param>
    /// <param name="runtimeInfo"><para>Optional previews data.</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendOpenPreviewRequest(object docParts, string name, object runtimeInfo)
    {
        sSendOpenPreviewRequest(docParts, name, runtimeInfo);
    }

    /// <summary>
    /// <para>Sends a request for reopen a document.</para>
    /// </summary>
    /// <param name="target"><para>The id of the specification content.</para></param>
    /// <param name="elementID"><para>The element id of specified element.</para></param>
    /// <param name="selectedElements"><para>The element set of currently selected element(s).</para></param>
    [GeneratedCodeAttribute("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static void SendReopenRequest(string target, string elementID, ElementSet selectedElements)
    {
        sSendReopenRequest(target, elementID, selectedElements);
    }

    /// <summary>
    /// <para>Creates a request of the specified type.</para>
    /// </summary>
    /// <param name="type"><para>Type of request.</para></param>
    public Request(RequestType type)
    {
      _Type = type;
    }

    /// <summary>
    /// <para>Prohibits any not-internal execution of commands related to the specific elements in workareas having synchronous control mechanisms.</para>
    /// </summary>
    /// <param name="elements"><para>Set of elements the commands shall be prevented for.</para></param>
    public static void SendPreCommandMessage(ElementSet elements)
    {
        InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
        if(imds==null)
            return;
        ElementWindowMessage msg = ElementWindowMessage.CreatePreCommandMessage(elements);
        foreach (IDocWorkArea winFrm in imds.DocumentWorkAreas)
            if (FrameworkManager.GetIdentifier(winFrm.GetType()) == "RenmeNia.WorkAreaContent.Diagram")
            {
                // kick off precommand message in diagram content
                WorkArea.SendMessage(winFrm, msg);
            }
    }



    /// <summary><para>Sends a request for opening the specified diagram.</para></summary>
    private static void sSendOpenDocumentsRequest(ElementSet diagrams, bool lockFlag)
    {
        InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
        if(imds==null)
            return;
        ElementRequest request = DocumentOpenRequest.CreateOpenDocumentRequest(diagrams, lockFlag);
        imds.SendRequest(request);
    } // sSendOpenDocumentsRequest

    private static void sSendOpenDocumentRequest(RenmeNia.API.icw2elem.ELElement diagram, ElementSet selectedElements, bool lockFlag, MMMenuItem verifyItem)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      ElementRequest request = DocumentOpenRequest.CreateOpenDocumentRequest(diagram, selectedElements, lockFlag, verifyItem);
      imds.SendRequest(request);
    } // sSendOpenDocumentRequest

    private static void sSendOpenDocumentRequest(ELElement diagram, ElementSet selectedElements, bool lockFlag, MMMenuItem verifyItem, object userData)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      ElementRequest request = DocumentOpenRequest.CreateOpenDocumentRequest(diagram, selectedElements, lockFlag, verifyItem, userData);
      imds.SendRequest(request);
    } // sSendOpenDocumentRequest    
    
    /// <summary>
    /// <para>Sends a request for opening a specification.</para>
    /// </summary>
    /// <param name="elements"><para>The element(s) to specify.</para></param>
    /// <param name="txtVal"><para>The text value to be specified if not the normal property text.</para></param>
    /// <param name="locale"><para>The locale to specify.</para></param>
    /// <param name="tabID"><para>Follow up tab ID.</para></param>
    public static void SendOpenSpecificationsRequest(
      ElementSet elements
      , MMTextValue txtVal = null
      , string locale = null
      , MMText tabID = null)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      SpecOpenRequest request = SpecOpenRequest.CreateOpenSpecificationRequest(elements, txtVal, locale, tabID);
      imds.SendOpenSpecificationRequest(request, "RenmeNia.WorkAreaContent.Text");
    } // SendOpenSpecificationsRequest

    /// <summary data-topic="1432957491" title=""><para>Sends an open request to the specified element's property content.</para></summary>
    /// <param name="elements"><para>The element(s) to specify.</para></param>
    public static void SendOpenProcessTableRequest(ElementSet elements)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      ProcessTableOpenRequest request = ProcessTableOpenRequest.CreateProcessTableOpenRequest(elements);
      imds.SendRequest(request, "RenmeNia.WorkAreaContent.Properties");
    } // SendOpenProcessTableRequest

    /// <summary><para>Sends a request for showing information about the specified elements.</para></summary>
    private static void sSendShowElementInfosRequest(ElementSet elements)
    {
        InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
        if (imds == null)
            return;
        ElementRequest request = ElementRequest.CreateShowInfoRequest(elements);
        imds.SendRequest(request, "RenmeNia.WorkAreaContent.Info");
    } // sSendShowElementInfosRequest

    private static void sSendShowTextInfoRequest(string caption, string text, bool append, bool bringToFront)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if (imds == null)
        return;
      ShowInfoTextRequest request = ShowInfoTextRequest.CreateTextRequest(caption, text, append, bringToFront);
      imds.SendRequest(request, "RenmeNia.WorkAreaContent.Info");
    }

    private static void sSendShowTableInfoRequest(System.Collections.Generic.List<string> columns, System.Collections.Generic.List<object> rows, string caption, bool append, bool bringToFront)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if (imds == null)
        return;
      ShowInfoTableRequest request = ShowInfoTableRequest.CreateTableRequest(columns, rows, caption, append, bringToFront);
      imds.SendRequest(request, "RenmeNia.WorkAreaContent.Info");
    }

    private static void sSendShowTableInfoRequest(System.Collections.Generic.List<string> columns, System.Collections.Generic.List<string> colheaders, System.Collections.Generic.List<object> rows, string caption, bool append, bool bringToFront)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if (imds == null)
        return;
      ShowInfoTableRequest request = ShowInfoTableRequest.CreateTableRequest(columns, colheaders, rows, caption, append, bringToFront);
      imds.SendRequest(request, "RenmeNia.WorkAreaContent.Info");
    }

    /// <summary>
    /// <para>Sends a request for reopen a document.</para>
    /// </summary>
    /// <param name="target"><para>The id of the specification content.</para></param>
    /// <param name="elementID"><para>The element id of specified element.</para></param>
    /// <param name="selectedElements"><para>The element set of currently selected element(s).</para></param>
    private static void sSendReopenRequest(string target, string elementID, ElementSet selectedElements)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      ReopenRequest request = ReopenRequest.CreateReopenRequest(elementID, selectedElements);
      imds.SendRequest(request, target);
      MemoryTracer.Print();
    } // sSendReopenRequest

    private static void sSendOpenPreviewRequest(object docParts, string name, object runtimeInfo)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      PreviewRequest request = PreviewRequest.CreatePreviewRequest(docParts, name, runtimeInfo);
      imds.SendRequest(request, "RenmeNia.WorkAreaContent.Docu");
    }

    private static void sSendComponentDefinedRequest(object data)
    {
      InternalModelDockSite imds = Ino.Site as InternalModelDockSite;
      if(imds==null)
        return;
      ComponentDefinedRequest request = ComponentDefinedRequest.CreateComponentDefinedRequest(data);
      imds.SendRequest(request);
    } // sSendComponentDefinedRequest
  }
}
