/*
 * Serializable class holding one static, parameterless loadFromFile method whose body is empty.
 */
using System;

[System.Serializable]
public class LevelDesignDataLoader {
    public static void loadFromFile () {
    }
}
