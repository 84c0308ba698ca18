using System;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Класс является аттрибутом для выделения поля в инспекторе как имя сцены
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SceneNameAttribute : PropertyAttribute
    {/* у класса нет параметров */ }
}
