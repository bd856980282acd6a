/*
 * Defines serialisable events that record a create, update or delete for one key (CrudEvent) or
 * for many keys (CrudManyEvent). Both store the action as an int and expose it as CrudActionType
 * through a property that is not serialised. Each new instance gets a fresh Id and UTC timestamps
 * when it is constructed.
 */
using System;
using System.Runtime.Serialization;

namespace Cosmos.Services.Messages
{
    [DataContract]
    public class CrudEvent : IEvent
    {
        [DataMember]
        public Guid Key { get; set; }
        /// <summary>
        /// Serialised form of the action. Any int is accepted and ActionType casts it without a
        /// check, so 7 gives an undefined CrudActionType value rather than an error.
        /// </summary>
        [DataMember]
        public int Action { get; set; }
        [IgnoreDataMember]
        public CrudActionType ActionType { get { return (CrudActionType)Action; } set { Action = (int)value; } }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public Guid? Track { get; set; }
        /// <summary>
        /// TimeOfEvent and Time are each set to UtcNow by separate initialisers, so the two can
        /// differ slightly.
        /// </summary>
        [DataMember]
        public DateTime TimeOfEvent { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Ver starts at -1 until it is set.
        /// </summary>
        [DataMember]
        public int Ver { get; set; } = -1;
        [DataMember]
        public DateTime Time { get; set; } = DateTime.UtcNow;
        [DataMember]
        public Guid Id { get; set; } = Guid.NewGuid();
    }

    [DataContract]
    public class CrudManyEvent : IEvent
    {
        /// <summary>
        /// Keys starts as an empty array rather than null.
        /// </summary>
        [DataMember]
        public Guid[] Keys { get; set; } = new Guid[0];
        [DataMember]
        public int Action { get; set; }
        [IgnoreDataMember]
        public CrudActionType ActionType { get { return (CrudActionType)Action; } set { Action = (int)value; } }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public Guid? Track { get; set; }
        [DataMember]
        public DateTime TimeOfEvent { get; set; } = DateTime.UtcNow;
        [DataMember]
        public int Ver { get; set; } = -1;
        [DataMember]
        public DateTime Time { get; set; } = DateTime.UtcNow;
        [DataMember]
        public Guid Id { get; set; } = Guid.NewGuid();
    }
}
