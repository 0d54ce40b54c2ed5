/*
 * Inspector-edited data asset for epic buildings: each entry ties an object type to its ordered
 * stage textures, its localized strings and a flag saying whether finishing it yields an artefact.
 */
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// Хранит информацию о эпических строениях.
/// </summary>
[System.Serializable]
public class EpicBuildingCopy
{
    [SerializeField] private ObjectType _objectType;
    /// <summary>
    /// Ordered by stage. The controller returns entries from index 1 onward and treats the last
    /// index as the final stage.
    /// </summary>
    [SerializeField] private List<Texture> _sprites;
    [SerializeField] private List<string> _localizedText;
    [SerializeField] private bool _hasArtefact;

    public ObjectType ObjectType => _objectType;
    public List<Texture> Sprites => _sprites;
    public List<string> LocalizedText => _localizedText;
    public bool HasArtefact => _hasArtefact;
}
/// <summary>
/// Класс хранит в себе список всех эпических строений.
/// </summary>
[CreateAssetMenu(fileName = "EpicBuildingData", menuName = "ScriptableObjects/EpicBuildingData")]
public class EpicBuildingList : ScriptableObject
{
    [SerializeField] private List<EpicBuildingCopy> _epicBuildings; 
    public List<EpicBuildingCopy> EpicBuildings => _epicBuildings;
   
}
