/*
 * Serializable wrappers around a List<T>, with concrete subclasses for strings, Transition and
 * StateMachineBlock. The empty non-generic base gives all of them one shared type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimpleReorderableList
{
}

[Serializable]
public class ReorderableList<T> : SimpleReorderableList
{
	public List<T> List = new List<T>();
}

[Serializable]
public class ReorderableStringList : ReorderableList<string>
{
}

[Serializable]
public class ReorderableTransitionList : ReorderableList<Transition>
{
}

[Serializable]
public class ReorderableStateMachineBlockList : ReorderableList<StateMachineBlock>
{
}
