/*
 * Holds two inspector-set title text objects, for classroom and relationship.
 */
using UnityEngine;

public partial class StatusManager
{
    [SerializeField] GameObject textClasRoomTitle;
    [SerializeField] GameObject textRelationshipTitle;
}
