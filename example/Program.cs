// Starts the game as a player would (the Loader scene), then performs each argument and runs one
// second of frames after it:
//   Class.Method or Class.Method:arg  calls that public handler on the scene's active component
//   Name=value                        sets the Slider value or InputField text of that object
//   wait:seconds                      runs that much time
//   drive:x,z                         puts the player's car there (no car physics here)
// At the end it prints the screen: each active Text, and each active menu, dialog and view.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.Reset(PlayerPrefs.path);
        Scenes.Register();
        EngineHost.LoadFirstScene();
        EngineHost.Run(1);
        foreach (string arg in args)
        {
            Console.WriteLine("> " + arg);
            Perform(arg);
            EngineHost.Run(1);
        }
        Console.WriteLine("== screen ==");
        foreach (GameObject g in EngineHost.SceneObjects().Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled)
                Console.WriteLine(g.name + ": " + text.text);
            else if (g.name.EndsWith("Menu") || g.name.EndsWith("Dialog") || g.name.EndsWith("View"))
                Console.WriteLine("[" + g.name + "]");
        }
    }

    public static void Perform(string arg)
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        int colon = arg.IndexOf(':'), equals = arg.IndexOf('=');
        if (arg.StartsWith("wait:"))
            EngineHost.Run(float.Parse(arg.Substring(5), c) - 1);
        else if (arg.StartsWith("drive:"))
        {
            float[] xz = arg.Substring(6).Split(',').Select(v => float.Parse(v, c)).ToArray();
            RCC_Camera.instance.playerCar.position = new Vector3(xz[0], 0.6f, xz[1]);
        }
        else if (equals > 0)
        {
            GameObject g = EngineHost.SceneObjects().First(o => o.activeInHierarchy && o.name == arg.Substring(0, equals));
            string value = arg.Substring(equals + 1);
            if (g.GetComponent<Slider>() != null)
                g.GetComponent<Slider>().value = float.Parse(value, c);
            else
            {
                g.GetComponent<InputField>().text = value;
                g.GetComponent<InputField>().onEndEdit.Invoke(value);
            }
        }
        else
        {
            string call = colon > 0 ? arg.Substring(0, colon) : arg;
            int dot = call.LastIndexOf('.');
            MonoBehaviour target = EngineHost.FindAll<MonoBehaviour>()
                .First(b => b.GetType().Name == call.Substring(0, dot) && b.enabled && b.gameObject.activeInHierarchy);
            MethodInfo method = target.GetType().GetMethods()
                .First(m => m.Name == call.Substring(dot + 1) && m.GetParameters().Length == (colon > 0 ? 1 : 0));
            object[] parameters = colon > 0
                ? new[] { Convert.ChangeType(arg.Substring(colon + 1), method.GetParameters()[0].ParameterType, c) }
                : new object[0];
            try
            {
                method.Invoke(target, parameters);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
