/*
 * Declares a class hierarchy with no members. Items derive from LVItem and views from LVView, both
 * under LVEventManager. The window classes, LVParametersView and LVPreviewView derive from
 * FrontPanelWrapperWnd. All are internal to the assembly.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    class LVEventManager { }

    class LVItem : LVEventManager
    {
    }

    class LVView : LVEventManager
    {
    }

    class BaseBlock : LVItem { }
    class LVBlockView : LVView { }

    class FrontPanelWrapperWnd
    {
    }
    class LVParametersView : FrontPanelWrapperWnd { }

    class LVDataWnd : FrontPanelWrapperWnd { }
    class LVToolWnd : FrontPanelWrapperWnd { }

    class LVStyleView : LVView { }
    class LVToolView : LVView { }
    class LVStyleWnd : FrontPanelWrapperWnd { }
    class LVSessionItemView : LVView { }
    class LVSessionItemWnd : FrontPanelWrapperWnd { }
    class LVDataView : LVView { }
    class LVPreviewView : FrontPanelWrapperWnd { }

    class LVSessionItem : LVItem { }
    class LVTool : LVItem { }
    class LVStyle : LVItem { }
    class LVModifyWizard : LVItem { }
    class LVData : LVItem { }
}
