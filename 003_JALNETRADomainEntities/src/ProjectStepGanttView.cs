/*
 * Flat row for drawing a step on a chart, using short p-prefixed property names. Start and end may
 * be null, pMile and pOpen are ints, pGroup a bool and pComp a decimal. Both ParentId and pParent
 * are nullable ints, and nothing here keeps them equal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepGanttView
    {
        public int pID { get; set; }

        public int? ParentId { get; set; }

        public int projectId { get; set; }

        public int projectStepStatusId { get; set; }

        public string pName { get; set; }

        public DateTime? pStart { get; set; }

        public DateTime? pEnd { get; set; }

        public string pColor { get; set; }

        public string pLink { get; set; }

        public int pMile { get; set; }

        public string pRes { get; set; }

        public decimal pComp { get; set; }

        public bool pGroup { get; set; }

        public int? pParent { get; set; }

        public int pOpen { get; set; }

        public string pDepend { get; set; }

        public string pCaption { get; set; }
    }
}
