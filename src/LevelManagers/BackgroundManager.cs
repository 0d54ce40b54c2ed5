using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Фон уровня. Сам рисунок фона выбирает по номеру уровня Background; здесь только помним загруженный уровень.
    /// </summary>
    public class BackgroundManager : wqLocalSingletonBehaviour<BackgroundManager>
    {
        private int loadedLevel;

        public void LoadData(int level)
        {
            loadedLevel = level;
        }

        public void Clear()
        {
            loadedLevel = 0;
        }
    }
}
