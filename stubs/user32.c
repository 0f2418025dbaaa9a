/* Stand-in for Windows' user32, which Mono on Linux lacks: the three calls that BalloonTip makes.
   Mono loads it for DllImport("user32") as libuser32.so; it calls back into System.Windows.Forms
   through Mono's embedding API, which the mono program exports. */
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/object.h>

static MonoClass *winforms_class(const char *name)
{
  return mono_class_from_name(mono_image_loaded("System.Windows.Forms"), "System.Windows.Forms", name);
}

static MonoObject *invoke(const char *class_name, const char *method, int count, void **args)
{
  MonoObject *exception = NULL;
  MonoMethod *found = mono_class_get_method_from_name(winforms_class(class_name), method, count);
  return mono_runtime_invoke(found, NULL, args, &exception);
}

/* The active window, as the WinForms driver knows it. */
void *GetForegroundWindow(void)
{
  return *(void **)mono_object_unbox(invoke("XplatUI", "GetActive", 0, NULL));
}

/* Makes the window of that handle the active one; Windows refuses a null handle. */
void *SetForegroundWindow(void *hwnd)
{
  void *args[] = { &hwnd };
  if (hwnd == NULL)
    return NULL;
  invoke("XplatUI", "Activate", 1, args);
  return hwnd;
}

/* Shows the control of that handle (hides it for SW_HIDE, 0) through its own Visible property, so
   that WinForms follows; answers whether it was visible before, as Windows does. */
int ShowWindow(void *hwnd, int cmd_show)
{
  void *args[] = { &hwnd };
  MonoObject *control = invoke("Control", "FromHandle", 1, args);
  MonoProperty *visible = mono_class_get_property_from_name(winforms_class("Control"), "Visible");
  MonoBoolean was_visible = *(MonoBoolean *)mono_object_unbox(mono_property_get_value(visible, control, NULL, NULL));
  MonoBoolean show = cmd_show != 0;
  void *value[] = { &show };
  mono_property_set_value(visible, control, value, NULL);
  return was_visible;
}
