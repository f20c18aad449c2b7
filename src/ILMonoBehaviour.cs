using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Beebyte.Obfuscator;
using DG.Tweening;

/// <summary>
/// 实现播放动画中的 特定帧事件。定义中  动画Event  与当前类 函数名对应 如：AnimationEvent4
/// </summary>
[Skip]
public class ILMonoBehaviour:MonoBehaviour
{
    Dictionary<string, string> dicValueParam;
    Dictionary<string, UnityEngine.Object> dicObjectParam;
    /// <summary>
    /// Must run before any Get*Param call; until then every getter logs a warning and returns its
    /// default.
    /// </summary>
    public void ParamsLoaded(Dictionary<string, string> dicValueParam, Dictionary<string, UnityEngine.Object> dicObjectParam)
    {
        this.dicValueParam = dicValueParam;
        this.dicObjectParam = dicObjectParam;
    }
    /// <summary>
    /// 获取一个字符串类型的参数
    /// </summary>
    protected string GetStringParam(string key,string defaultValue="")
    {
        // Once params are loaded, the key must be present, because the dictionary indexer throws
        // for an absent key instead of falling back.
        if (dicValueParam != null&&key!=string.Empty)
            return dicValueParam[key];

        LogParamErr(key, "string");
        return defaultValue;
    }
    /// <summary>
    /// 获取一个对象类型的参数
    /// </summary>
    protected UnityEngine.Object GetObjectParam(string key)
    {
        if (dicObjectParam != null && key != string.Empty)
            return dicObjectParam[key];

        LogParamErr(key, "Object");
        return null;
    }
    /// <summary>
    ///  获取一个对象类型的参数
    /// </summary>
    protected T GetObjectParam<T>(string key) where T : UnityEngine.Object
    {
        if (dicObjectParam != null && key != string.Empty)
        {
            var obj=dicObjectParam[key];
            // An entry of the wrong type becomes null through as, with no warning; only a null
            // entry is logged.
            if (obj != null)
                return obj as T;
        }
        LogParamErr(key,"object");

        return default(T);
    }
    /// <summary>
    ///  获取一个int类型的参数
    /// </summary>
    protected int GetIntParam(string key,int defaultValue=0)
    {
        int value;
        // Text that is not an integer, such as "1.5", logs a warning and returns the default.
        if (dicValueParam != null && key != string.Empty && int.TryParse(dicValueParam[key], out value))
            return value;

        LogParamErr(key, "int");
        return defaultValue;
    }
    /// <summary>
    ///  获取一个float类型的参数
    /// </summary>
    protected float GetFloatParam(string key,float defaultValue=0)
    {
        float value;
        if (dicValueParam != null && key != string.Empty&& float.TryParse(dicValueParam[key], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            return value;

        LogParamErr(key, "float");
        return defaultValue;
    }
    /// <summary>
    ///  获取一个bool类型的参数
    /// </summary>
    protected bool GetBoolParam(string key,bool defaultValue=false)
    {
        if (dicValueParam != null && key != string.Empty)
        {
            var value = dicValueParam[key];
            // Accepts exactly "true" or "false", case-sensitive, or an integer where only 1 is
            // true; "0" and "2" both give false. Anything else, such as "True", logs a warning and
            // returns the default.
            if (value == "true") return true;
            if (value == "false") return false;
            int tmp;
            if (int.TryParse(value, out tmp))
            {
                if (tmp == 1) return true;
                return false;
            }
        }

        LogParamErr(key, "bool");
        return defaultValue;
    }

    private void LogParamErr(string key,string type)
    {
        Debug.LogWarning("类型为"+type+"的参数" + key + "未获取到对应值");
    }
    public void AnimationEvent1()
    {
        
    }
    public void AnimationEvent2()
    {

    }
    public void AnimationEvent3()
    {

    }
    public void AnimationEvent4(string param)
    {

    }
    public void AnimationEvent5(string param)
    {

    }
    public void AnimationEvent6(string param)
    {

    }

}
