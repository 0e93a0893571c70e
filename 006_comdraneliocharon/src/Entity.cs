/*
 * Holds an id, a TypeNu and a Matches flag, as read from the linked rows of a context redirection;
 * Equals compares all three values.
 */
using com.dranelio.enums;
using System;

namespace com.dranelio.charon
{
    public class Entity
    {
        public int Id { get; internal set; }
        public TypeNu Type { get; internal set; }
        public bool Matches { get; internal set; }

        public Entity(int id, TypeNu type, bool matches)
        {
            Id = id;
            Type = type;
            Matches = matches;
        }

        public Entity(Entity source)
        {
            Id = source.Id;
            Type = source.Type;
            Matches = source.Matches;
        }

        public override int GetHashCode()
        {
            // Matches hashes to 1 or 0, so for example Id 5, Type 2 and true give 35 + 26 + 13 =
            // 74.
            return Id * 7 + (int)Type * 13 + (Matches.GetHashCode()) * 13;
        }

        public override bool Equals(object obj)
        {
            bool success = false;
            Entity entity = obj as Entity;
            if (entity != null)
            {
                success = entity.Type == Type && entity.Id == Id && entity.Matches == Matches;
            }

            return success;
        }
    }
}
